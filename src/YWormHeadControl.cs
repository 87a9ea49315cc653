/*
 * Binds the head joint with the opposite sense to IWormHeadControl: the left key drives positive
 * speed and the right key negative.
 */
using UnityEngine;

public class YWormHeadControl : MiddleMan.JointControl{
	void Start(){
	
			GameObject controlObject = GameObject.FindGameObjectWithTag("ControlSettings");
			MiddleMan.ControlSettings control = controlObject.GetComponent< MiddleMan.ControlSettings >();

			keyJointMinus1 = control.yWormHeadRight;
			keyJointPlus1 = control.yWormHeadLeft;
		
	}
}
