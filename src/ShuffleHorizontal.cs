using UnityEngine;

public class ShuffleHorizontal : MonoBehaviour
{
    // x position boundaries
    public float leftBoundary;
    public float rightBoundary;

    // shuffling speed
    public float ratio;
    private float speed;

    // Use this for initialization
    void Start()
    {
        speed = ratio;
    }

    // Update is called once per frame
    void Update()
    {
        // Speed flips only while moving outward, so an object past a boundary is not flipped back
        // and forth every frame.
        if (leftBoundary > gameObject.transform.position.x && speed < 0)
        {
            speed = -speed;
        } else if (rightBoundary < gameObject.transform.position.x && speed > 0)
        {
            speed = -speed;
        }
        // The step follows each frame's deltaTime, so the speed on screen does not depend on the
        // frame rate.
        gameObject.transform.Translate(speed * Time.deltaTime, 0, 0);
    }
}
