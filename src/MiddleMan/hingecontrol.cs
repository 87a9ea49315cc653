/*
 * Drives a HingeJoint's motor from two keys, using the force and target speed already set on the
 * joint as the motor's strength. Awake caches those values, and Update sums the held keys into a
 * signed speed. The motor is rewritten only when that speed changes, and the joint falls back to
 * its spring when no key is held.
 */
using UnityEngine;

namespace MiddleMan
{
    public class hingecontrol : MonoBehaviour
    {
        public KeyCode keyJointUp;
        public KeyCode keyJointDown;

        private HingeJoint joint;
        private float motorSpeed, motorForce;
        private float currentTotalSpeed = 0f;
        // Start is called before the first frame update
        void Start()
        {

        }

        void Awake()
        {

            joint = GetComponent<HingeJoint>();
            // These are read in Awake, before Update replaces joint.motor, so they keep the
            // joint's starting values.
            motorForce = joint.motor.force;
            motorSpeed = joint.motor.targetVelocity;

        }

        // Update is called once per frame
        void Update()
        {
            // Up adds motorSpeed and down subtracts it, so with motorSpeed 50, up gives 50, down
            // gives -50 and both give 0.
            float newJointSpeed = 0f;
            if (Input.GetKey(keyJointUp))
            {
                newJointSpeed += motorSpeed;
            }
            if (Input.GetKey(keyJointDown))
            {
                newJointSpeed -= motorSpeed;
            }

            // The motor is rebuilt only on a change, and currentTotalSpeed starts at 0, so nothing
            // is set until a key changes the speed.
            if (newJointSpeed != currentTotalSpeed)
            {
                JointMotor motor = new JointMotor();

                if (newJointSpeed != 0)
                {
                    motor.targetVelocity = newJointSpeed;
                    motor.force = motorForce;
                    joint.useSpring = false;
                    joint.useMotor = true;
                }
                else
                {
                    motor.targetVelocity = 0;
                    motor.force = 0;
                    // With no input the motor is off and the spring holds the joint.
                    joint.useSpring = true;
                    joint.useMotor = false;
                }

                motor.freeSpin = false;
                joint.motor = motor;
                currentTotalSpeed = newJointSpeed;
            }
        }
    }

}
