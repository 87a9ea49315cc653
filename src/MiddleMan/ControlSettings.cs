/*
 * Holds the default keys for both worms, which the joint controls read in Start. J and L each act
 * as one pincer's close key and the other pincer's open key, so either key moves both pincers at
 * once.
 */
using UnityEngine;

namespace MiddleMan
{
	public class ControlSettings : MonoBehaviour{
		public KeyCode yWormHeadLeft = KeyCode.U;
		public KeyCode yWormHeadRight = KeyCode.O;
		public KeyCode yWormPincerBothOpen = KeyCode.I;
		public KeyCode yWormPincerBothClose = KeyCode.K;
		public KeyCode yWormPincerLeftOpen = KeyCode.L;
		public KeyCode yWormPincerLeftClose = KeyCode.J;
		public KeyCode yWormPincerRightOpen = KeyCode.J;
		public KeyCode yWormPincerRightClose = KeyCode.L;

		public KeyCode iWormHeadLeft = KeyCode.Q;
		public KeyCode iWormHeadRight = KeyCode.E;
		public KeyCode iWormTailLeft = KeyCode.A;
		public KeyCode iWormTailRight = KeyCode.D;


	}
}
