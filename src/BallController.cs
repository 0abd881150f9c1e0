/*
 * Drives the player ball. A touch while the game is not over sets a jump flag, and FixedUpdate
 * turns it into an upward impulse. The first tap switches the shared GameController state from
 * Ready to Running and turns gravity on. While Running and not jumping, a ball that drops below
 * the finger's offset position (or the screen-bottom limit) is caught there, stopped, and the
 * state returns to Ready. Update clamps the ball at maxHeight and reports the overshoot through
 * ReachHighestEvent. Trigger contacts are sorted by tag and forwarded through the collision
 * events.
 */
using UnityEngine;

public delegate void BallReachHighest(object sender, float offset);

public class BallController : MonoBehaviour {
	private const float Gravity = 9.8f;

	public float force = 2f;

	// 小球在终点时的自由落体重力缩放
	public float gravityScale = 1.8f;

	public float maxHeightRatio = 0.4f;
	
	public Rigidbody2D rb;

	public GameObject finger;

	private GameController gameController;

	private SpriteRenderer spriteRenderer;

	// ball radius
	private float radius;

	private float maxHeight;

	// 终点与手指之间的距离
	private float ballFingerDistance;

	private bool jump = false;

	// collision direction
	private Vector2 direction;

	private float distance;

	private Vector2 center;

	public event BallReachHighest ReachHighestEvent;

	public event System.Action<GameObject> CollisionWithShapeEvent = null;
	public event System.Action<GameObject> CollisionWithStarEvent = null;
	public event System.Action<GameObject> CollisionWithColorChangeEvent = null;
	public event System.Action<Vector2> CollisionWithDirectionChangeEvent = null;

	void Start()
	{
		gameController = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameController>();

		spriteRenderer = GetComponent<SpriteRenderer>();
		// The radius is 75% of half the sprite width; a 1-unit-wide sprite gives 0.375.
		radius = spriteRenderer.sprite.bounds.size.x * 0.5f * 0.75f;
		// maxHeight is the bottom edge (minus half the camera height) plus maxHeightRatio of the
		// height. With height 10 and ratio 0.4, that is -5 + 4 = -1.
		maxHeight = GameManager.instance.cameraHeight * -0.5f + GameManager.instance.cameraHeight * maxHeightRatio;
		// The starting gap to the finger is stored, so the rest position later follows the finger
		// at the same offset.
		ballFingerDistance = transform.position.y - finger.transform.position.y;
		Debug.Log("ball radius = " + radius);
	}

	public float GetRadius()
	{
		return radius;
	}

	public float GetMaxHeight()
	{
		return maxHeight;
	}
	
	// Update is called once per frame
	// check input is always in update
	void Update () {
		if (gameController.state == GameController.GameState.Over) {
			return;
		}
		// Only the first touch's Began phase counts, so holding a touch never repeats the jump.
		// The flag stays set until FixedUpdate consumes it.
		if (!jump && Input.touchCount > 0) {
			Touch touch = Input.touches [0];
			if (touch.phase == TouchPhase.Began) {
				jump = true;
				SoundManager.instance.PlayEffect (SoundManager.SoundType.TAP);
			}
		}

		if (transform.position.y >= maxHeight) {
			// The overshoot is passed on, e.g. y = -0.7 with maxHeight -1 reports 0.3. The ball is
			// then pinned at x 0 and maxHeight.
			ReachHighestEvent (this, transform.position.y - maxHeight);
			transform.position = new Vector3 (0, maxHeight, 0);
		}
	}

	// physics and on trigger enter in FixedUpdate
	void FixedUpdate () {
		if (gameController.state == GameController.GameState.Over) {
			return;
		}
		if (jump) {
			if (gameController.state == GameController.GameState.Ready) {
				gameController.state = GameController.GameState.Running;
				rb.gravityScale = gravityScale;
			}
			// Velocity is cleared before the impulse, so every tap gives the same jump whatever
			// the ball's current falling speed.
			rb.velocity = Vector2.zero;
			rb.AddForce (Vector2.up * force, ForceMode2D.Impulse);
			jump = false;
		} else if(gameController.state == GameController.GameState.Running) {
			float fingerPosition = finger.transform.position.y + ballFingerDistance;
			float minHeight = GameManager.instance.cameraHeight * -0.5f + radius;
			// A ball already below the screen-bottom limit is caught at that limit instead of at
			// the finger.
			if (transform.position.y < minHeight) {
				fingerPosition = minHeight;
			}

			// 小球碰到手指后每帧比较手指的位置
			if (transform.position.y < fingerPosition) {
				// Catching snaps the ball into place and removes gravity and velocity. Setting
				// Ready lets the next tap restore gravity.
				transform.position = new Vector3 (0, fingerPosition, 0);
				rb.gravityScale = 0f;
				rb.velocity = Vector2.zero;
				gameController.state = GameController.GameState.Ready;
			}
		}
	}

	public void SetColorIndex(int index) {
		// The index must fall within the four GameConsts.COLORS entries, 0 to 3.
		gameObject.GetComponent<SpriteRenderer> ().color = GameConsts.COLORS [index];
	}

	void OnTriggerEnter2D(Collider2D other) {
		Debug.Log (other.tag);
		if (other.CompareTag ("Star")) {
			Debug.Log ("Got one star");
			if (CollisionWithStarEvent != null) {
				CollisionWithStarEvent (other.gameObject);
			}
			// Stars and color changers are destroyed after their events fire; shapes stay in the
			// scene.
			Destroy (other.gameObject);

		} else if(other.CompareTag("Shape")) {
			Debug.Log("Collide with Shape");
			if (CollisionWithShapeEvent != null) {
				CollisionWithShapeEvent (other.gameObject);
			}
		} else if (other.CompareTag ("ColorChange")) {
			Debug.Log ("Collide with ColorChange");
			ColorChangeController colorChange = other.GetComponent<ColorChangeController> ();
			SetColorIndex (colorChange.GetColorIndex ());
			if (CollisionWithColorChangeEvent != null) {
				CollisionWithColorChangeEvent (other.gameObject);
			}
			Destroy (other.gameObject);
		} else if(other.CompareTag("DirectionChange")) {
			Debug.Log ("Collide With DirectionChange");
			if (CollisionWithDirectionChangeEvent != null) {
				// The component is looked up only when a listener exists, but the object is
				// destroyed either way.
				DirectionChange dirChange = other.GetComponent<DirectionChange> ();
				CollisionWithDirectionChangeEvent (dirChange.Direction);
			}
			Destroy(other.gameObject);
		}
	}
}
