/*
 * Latches true once a Ball-tagged object enters this trigger; CheckCollision reports the flag, and
 * nothing here resets it.
 */
using UnityEngine;

public class CollisionCheck : MonoBehaviour {
    private bool collided;

    void OnTriggerEnter2D(Collider2D other) {
		if (other.CompareTag ("Ball")) {
            collided = true;
        }
	}

    public bool CheckCollision() {
        return collided;
    }
}
