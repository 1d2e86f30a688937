/*
 * Turns taps into jumps. In FirstJump, a tap enables physics and jumps. In Alive, a tap jumps only
 * if a Rectangle has granted canJump; otherwise the player dies. A successful jump uses up canJump
 * and locks the current rectangles. It then moves control to the next mover and adds to the score.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public RectangleMover mainMover;
	public ScoreManager scoreManager;
	public Vector2 jumpForce;

	public bool canJump = true;

	private Rigidbody2D rigidBody;
	private AudioSource jumpSoundSource;
	private RectangleMover recMover;
	private bool isFirstJump = true;

	
	void Start () {
		if (PlayerPrefs.GetInt(GameConfig.ConfigStrings.SmokeEnabled, 1) == 1) {
			GameObject smoke = Resources.Load<GameObject> ("Prefabs/Smoke");
			GameObject smokeObject = Instantiate(smoke);

			smokeObject.transform.parent = this.transform;
			smokeObject.transform.localPosition = Vector3.zero;
			smokeObject.transform.localRotation = Quaternion.identity;
		}

		// A missing shadows key reads as 0, so shadows start disabled.
		if (PlayerPrefs.GetInt(GameConfig.ConfigStrings.ShadowsEnabled) == 0) {
			// Get the light in the scene.
			Light light = FindObjectOfType<Light>();
			
			// Disable shadows.
			light.shadows = LightShadows.None;
		}

		GameManager.instance.LoadSettings ();

		this.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Sprites/Player/" + Utilities.GetCurrentEquipped ());

		jumpSoundSource = GetComponent<AudioSource>();
		rigidBody = GetComponent<Rigidbody2D>();

		// Update does nothing until the first tap moves the state out of FirstJump.
		GameConfig.GameStateManager.currentGameState= GameConfig.GameStateManager.GameState.FirstJump;
	}

	void Update () {
		if (Input.GetMouseButtonDown(0) && GameConfig.GameStateManager.currentGameState == GameConfig.GameStateManager.GameState.Alive) {

			// Tapping without a granted jump is fatal, and clearing musicEnabled silences later
			// jump sounds.
			if (!canJump) {
				rigidBody.isKinematic = true;
				GetComponent<Rigidbody2D>().isKinematic = true;
				GameConfig.GameStateManager.currentGameState = GameConfig.GameStateManager.GameState.Dead;

				GameManager.instance.musicEnabled = false;
			} else {
				Jump ();
				canJump = false;

				// Locking both rectangles stops their triggers from granting canJump again.
				mainMover.rectangleParent.isJumpAvailable = false;
				mainMover.rectangleChild.isJumpAvailable = false;

				mainMover.StopMoving();
				// ShowNext supplies the next mover, which the following jump acts on.
				mainMover = mainMover.ShowNext().GetComponent<RectangleMover>();

				scoreManager.IncreaseScore();
			}
		} else if (GameConfig.GameStateManager.currentGameState == GameConfig.GameStateManager.GameState.Dead) {
			// While Dead, the body is forced kinematic every frame.
			rigidBody.isKinematic = true;
			GetComponent<Rigidbody2D>().isKinematic = true;
		} else if (Input.GetMouseButtonDown (0) && GameConfig.GameStateManager.currentGameState == GameConfig.GameStateManager.GameState.FirstJump) {
			GameConfig.GameStateManager.currentGameState = GameConfig.GameStateManager.GameState.Alive;
			rigidBody.isKinematic = false;

			Jump();
			canJump = false;
		}
	}
	
	void Jump() {
		SetForce();
		
		// Velocity is cleared first so each jump starts from rest, whatever the fall speed.
		rigidBody.velocity  = Vector2.zero;
		rigidBody.angularVelocity = 0.0f;
		
		rigidBody.AddForce(jumpForce);
		
		// Play the jump sound.
		if (GameManager.instance.musicEnabled) {
			jumpSoundSource.Play ();
		}
	}

	/// <summary>
	/// Points the horizontal force toward x = 0. For example, jumpForce (3, 10) at x = 2 becomes
	/// (-3, 10), and at x = -2 it stays (3, 10).
	/// </summary>
	void SetForce() {
		if (rigidBody.position.x > 0.0f) {
			if (jumpForce.x > 0.0f) {	
				jumpForce.x = - jumpForce.x;
			}
		} else {
			if (jumpForce.x < 0.0f) {
				jumpForce.x = - jumpForce.x;
			}
		}
	}

}
