/*
 * Moves the camera each frame by a constant drift of speedX and speedY. While both players exist,
 * it then jumps to their midpoint raised by 4, pulling back in depth as the players spread apart.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChaseCamera:MonoBehaviour{

	public float speedY;
	public float speedX = 20;
	public List< GameObject > players = new List< GameObject >();

	void Start(){
		players.Add( GameObject.Find("Player1") );
		players.Add( GameObject.Find("Player2") );
	}

	void Update () {
		transform.position = new Vector3( transform.position.x + speedX*Time.smoothDeltaTime, transform.position.y + speedY*Time.smoothDeltaTime, transform.position.z);

		if( players.Count > 0 ){
			Vector3 averagePosition = new Vector3();
			foreach( GameObject player in players ){
				// A destroyed player ends this frame early, so only the drift is applied.
				if(player == null){
					return;
				}
				averagePosition += player.transform.position;
			}
			averagePosition /= players.Count;
			averagePosition.z = transform.position.z;
			averagePosition.y += 4;
			if( players.Count == 2 ){
				Vector3 relative = players[0].transform.position - players[1].transform.position;
				// Depth follows the larger axis gap. A gap of 30 gives -27, and any gap under
				// about 22 stays at -20.
				averagePosition.z = Mathf.Min( -20, (float)(-0.9 * Mathf.Max( Mathf.Abs(relative.y), Mathf.Abs(relative.x) )) );
			}
			transform.position = averagePosition;
		}
	}
}
