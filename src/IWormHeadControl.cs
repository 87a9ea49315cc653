/*
 * Binds the head joint to ControlSettings keys, with the left key driving negative motor speed and
 * the right key positive.
 */
using UnityEngine;

public class IWormHeadControl : MiddleMan.JointControl{
	void Start(){

		GameObject controlObject = GameObject.FindGameObjectWithTag("ControlSettings");
		MiddleMan.ControlSettings control = controlObject.GetComponent< MiddleMan.ControlSettings >();

		keyJointMinus1 = control.iWormHeadLeft;
		keyJointPlus1 = control.iWormHeadRight;
		
	}
}
