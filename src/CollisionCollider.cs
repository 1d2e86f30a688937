/*
 * A 2D collision with this object sets the game to Dead and freezes the Player's body.
 */
using UnityEngine;

public class CollisionCollider : MonoBehaviour {

	public void OnCollisionEnter2D(Collision2D collision)
	{
		GameConfig.GameStateManager.currentGameState = GameConfig.GameStateManager.GameState.Dead;
		GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody2D> ().isKinematic = true;
	}

}
