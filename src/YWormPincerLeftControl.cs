/*
 * Gives the left pincer joint two key pairs: the shared keys for both pincers and its own keys.
 * Each pair closes at full motor force and opens at 0.4 of it.
 */
using UnityEngine;

public class YWormPincerLeftControl : MiddleMan.JointControl{
	void Start(){

		GameObject controlObject = GameObject.FindGameObjectWithTag("ControlSettings");
		MiddleMan.ControlSettings control = controlObject.GetComponent< MiddleMan.ControlSettings >();

		keyJointPlus1 = control.yWormPincerBothClose;
		keyJointMinus1 = control.yWormPincerBothOpen;
		motorForcePlus1Factor = 1;
		motorForceMinus1Factor = 0.4f;
		
		keyJointPlus2 = control.yWormPincerLeftClose;
		keyJointMinus2 = control.yWormPincerLeftOpen;
		motorForcePlus2Factor = 1;
		motorForceMinus2Factor = 0.4f;
	}
}
