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
        // The step is fixed once from the first frame's deltaTime, so movement per frame does not
        // follow later frame-rate changes.
        speed = ratio * Time.deltaTime;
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
        gameObject.transform.Translate(speed, 0, 0);
    }
}
