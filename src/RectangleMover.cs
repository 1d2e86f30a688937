using UnityEngine;

public class RectangleMover : MonoBehaviour {

	public Rectangle rectangleParent;
	public Rectangle rectangleChild;

	// The mover shown above this one after a jump; three movers in a ring make the climb endless.
	public GameObject next;

	public float speed = 2;
	public float range = 2;
	public float spacing = 6;

	private bool moving = true;
	private float direction = 1;

	void Update () {
		if (!moving) {
			return;
		}

		float x = transform.position.x + direction * speed * Time.deltaTime;

		// Turn at either end of the range.
		if (x > range || x < -range) {
			x = direction * range;
			direction = -direction;
		}

		transform.position = new Vector3 (x, transform.position.y, transform.position.z);
	}

	public void StopMoving () {
		moving = false;
	}

	public GameObject ShowNext () {
		RectangleMover nextMover = next.GetComponent<RectangleMover>();

		next.transform.position = new Vector3 (next.transform.position.x, transform.position.y + spacing, next.transform.position.z);
		nextMover.rectangleParent.isJumpAvailable = true;
		nextMover.rectangleChild.isJumpAvailable = true;
		nextMover.moving = true;
		next.SetActive (true);

		return next;
	}
}
