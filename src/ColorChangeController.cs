/*
 * Holds the color index a ball takes on from this trigger, latches when a Ball-tagged object
 * enters, and records the sprite height at Awake.
 */
using UnityEngine;

public class ColorChangeController : MonoBehaviour {

    private bool collided;

	private int colorIndex;

	private float height;

	void Awake() {
		height = GetComponent<SpriteRenderer> ().sprite.bounds.size.y;
	}

	public void SetColorIndex(int index) {
		colorIndex = index;
	}

	public int GetColorIndex() {
		return colorIndex;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.CompareTag ("Ball")) {
			collided = true;
		}
	}

    public bool CheckCollision() {
        return collided;
	}

	public float GetHeight() {
		return height;
	}
}
