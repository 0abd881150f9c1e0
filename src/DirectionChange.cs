/*
 * Stores a 2D direction that defaults to (-1, 1) at Start; setting Direction also rotates the
 * object to face it.
 */
using UnityEngine;

public class DirectionChange : MonoBehaviour {
	private Vector2 direction;

	public event System.Action<Vector2> DirectionChangeEvent = null;

	// Use this for initialization
	void Start () {
		direction = new Vector2 (-1, 1);
	}

	public Vector2 Direction {
		get {
			return direction;
		}
		set {
			direction = value;
			// Atan2 measures from the x axis, so (-1, 1) gives a 135-degree turn.
			float degree = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.Euler (0, 0, degree);
		}
	}
}
