/*
 * Maps up to two plus keys and two minus keys onto a hinge joint's motor, using the motor speed
 * and force set in the editor as unit values. The effects of held keys add up. Each time the total
 * speed changes, a new motor is built, and at zero the joint returns to its spring.
 */
using UnityEngine;

namespace MiddleMan
{
	public class JointControl : MonoBehaviour{

		protected KeyCode keyJointPlus1;
		protected KeyCode keyJointPlus2;
		protected KeyCode keyJointMinus1;
		protected KeyCode keyJointMinus2;
		

		HingeJoint joint;
		float motorSpeed;
		float motorForce;
		float currentTotalSpeed = 0;

		protected float motorForcePlus1Factor = 1;
		protected float motorForcePlus2Factor = 1;
		protected float motorForceMinus1Factor = 1;
		protected float motorForceMinus2Factor = 1;


		void Start(){
		}

		/// <summary>
		/// Awake caches the editor values before subclasses assign keys in Start.
		/// </summary>
		void Awake(){
			joint = GetComponent<HingeJoint>();
			motorForce = joint.motor.force;
			motorSpeed = joint.motor.targetVelocity;
		}
		
		void Update () {
			float totalSpeed = 0;
			float totalForceFactor = 0;
			
			// Holding both plus keys gives twice the speed and motorForce times the sum of their
			// factors; opposite keys cancel each other's speed.
			if( Input.GetKey(keyJointPlus1) ){
				totalSpeed += motorSpeed;
				totalForceFactor += motorForcePlus1Factor;
			}
			
			
			if( Input.GetKey(keyJointPlus2) ){
				totalSpeed += motorSpeed;
				totalForceFactor += motorForcePlus2Factor;
			}
			
			if( Input.GetKey(keyJointMinus1) ){
				totalSpeed -= motorSpeed;
				totalForceFactor += motorForceMinus1Factor;
			}
			
			if( Input.GetKey(keyJointMinus2) ){
				totalSpeed -= motorSpeed;
				totalForceFactor += motorForceMinus2Factor;
			}


			// The motor is rebuilt only when the speed changes, so a change in force factor at the
			// same speed isn't applied.
			if( totalSpeed != currentTotalSpeed ){
				JointMotor motor = new JointMotor();
				if( totalSpeed != 0 ){
					motor.targetVelocity = totalSpeed;
					motor.force = motorForce * totalForceFactor;

					joint.useSpring = false;
					joint.useMotor = true;
					
				} else {
					motor.targetVelocity = 0;
					motor.force = 0;
					
					joint.useSpring = true;
					joint.useMotor = false;
				}
				motor.freeSpin = false;
				joint.motor = motor;
				currentTotalSpeed = totalSpeed;
			}
		}
	}
}
