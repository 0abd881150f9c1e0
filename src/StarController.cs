/*
 * Latches true once any collider tagged Ball enters this trigger; nothing here resets it.
 */
using UnityEngine;

public class StarController : MonoBehaviour {
	bool collided = false;

	void OnTriggerEnter2D(Collider2D other) {
		if (other.CompareTag ("Ball")) {
			collided = true;
		}
	}

	public bool CheckCollision() {
		return collided;
	}
}
