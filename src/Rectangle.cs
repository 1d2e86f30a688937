/*
 * A trigger that, while jumps are allowed, gives the Player its own jump force and permission to
 * jump.
 */
using UnityEngine;

public class Rectangle : MonoBehaviour {

	public Vector2 jumpForceUpdate;
	public bool isJumpAvailable = true;

	private Player player;

	
	void Start () {
		// Looks up the first Player found at start.
		player = FindObjectOfType<Player>();
	}

	void OnTriggerEnter2D(Collider2D trigger)
	{
		if (isJumpAvailable) {
			SetPlayerVars ();
		}
	}

	void OnTriggerStay2D(Collider2D trigger)
	{
		// Reapplied each step in the trigger, until Player locks this rectangle.
		if (isJumpAvailable) {
			SetPlayerVars ();
		}
	}

	void SetPlayerVars() {
		player.jumpForce = jumpForceUpdate;
		player.canJump = true;
	}

}
