/*
 * Models a ring-shaped obstacle made of four sprites, deriving its outer and inner radii from the
 * first sprite's width, its world scale and a strip width given in pixels. The constructor and
 * SetScale compute the same radii and bounding size, so the cached values follow a scale change
 * only when SetScale is used. CheckCollision first rules the ball out by distance, then casts rays
 * along the obstacle's local up and right axes to decide whether the ball touches the strip or
 * sits in the quadrant between those axes, which does not count as a hit.
 */
using UnityEngine;
using LitJson;
using UnityEngine.SocialPlatforms;

public class Circle : ShapeBase
{
    //This is real radius
    protected float outerRadius;
    /// <summary>
    /// Radius of the hole in world units: the outer radius less the strip width converted from
    /// pixels and scaled.
    /// </summary>
    protected float innerRadius;
    /// <summary>
    /// Sprite width before any scaling, used as the local-space length of the probe points in
    /// CheckCollision.
    /// </summary>
    protected float originalRadius;

    /// <summary>
    /// Ring thickness in sprite pixels; dividing by pixelsPerUnit turns it into local units.
    /// </summary>
    public float stripWidth = 40f;

    private float minRotationSpeed = 90.0f;
    private float maxRotationSpeed = 130.0f;

    public Circle() : base()
    {

    }

    public Circle(GameObject circle) : base()
    {
        obstacle = circle;

        SetRotationSpeed(Random.Range(minRotationSpeed, maxRotationSpeed));
        spriteArray = new GameObject[4];
        spriteArray[0] = circle.transform.Find("Sprite1").gameObject;
        spriteArray[1] = circle.transform.Find("Sprite2").gameObject;
        spriteArray[2] = circle.transform.Find("Sprite3").gameObject;
        spriteArray[3] = circle.transform.Find("Sprite4").gameObject;

        Sprite sp = spriteArray[0].GetComponent<SpriteRenderer>().sprite;
        outerRadius = sp.bounds.size.x * spriteArray[0].transform.lossyScale.x;
        // Example: a sprite 2 units wide at lossy scale 1.5 with 100 pixels per unit gives outer 3
        // and inner 3 - 40/100*1.5 = 2.4.
        innerRadius = outerRadius - stripWidth / sp.pixelsPerUnit * spriteArray[0].transform.lossyScale.x;

        height = 2f * outerRadius;
        width = 2f * outerRadius;

        originalRadius = sp.bounds.size.x;
    }

    public void SetScale (float scale)
    {
        obstacle.transform.localScale = new Vector3 (scale, scale, 1f);
        Sprite sp = spriteArray[0].GetComponent<SpriteRenderer>().sprite;
        outerRadius = sp.bounds.size.x * spriteArray[0].transform.lossyScale.x;
        innerRadius = outerRadius - stripWidth / sp.pixelsPerUnit * spriteArray[0].transform.lossyScale.x;

        height = 2f * outerRadius;
        width = 2f * outerRadius;
    }

    public override bool CheckCollision(BallController ballController)
    {
        float ballRadius = ballController.GetRadius();

        float distance = (ballController.gameObject.transform.position - obstacle.transform.position).magnitude;

        // A ball whose edge does not reach the outer rim, or that lies wholly inside the hole
        // (distance plus ball radius below the inner radius), cannot touch the strip.
        if (ballRadius + outerRadius < distance)
        {
            return false;
        }
        else if (Mathf.Abs(innerRadius - ballRadius) > distance)
        {
            return false;
        }

        // TransformPoint applies the obstacle's rotation and scale, so each probe point minus the
        // obstacle's position gives the current direction of that local axis.
        Vector3 top_local = new Vector3(0f, originalRadius, 0f);
        Vector3 right_local = new Vector3(originalRadius, 0f, 0f) ;

        Vector3 top_world = obstacle.transform.TransformPoint(top_local);
        Vector3 right_world = obstacle.transform.TransformPoint(right_local);

        // Rays of length 10 from the centre that hit only the Ball layer tell whether the ball
        // lies across one of the two axis lines.
        RaycastHit2D topRay = Physics2D.Raycast (obstacle.transform.position, top_world - obstacle.transform.position, 10, (1 << LayDef.Ball));
        RaycastHit2D rightRay = Physics2D.Raycast(obstacle.transform.position, right_world - obstacle.transform.position, 10, (1 << LayDef.Ball));

        // Neither axis crosses the ball, so it lies within one quadrant; only the quadrant where
        // both dot products are non-negative, between up and right, is not a hit.
        if (topRay.collider == null && rightRay.collider == null)
        {
            Vector3 direction = ballController.transform.position - obstacle.transform.position;
            float topDot = Vector3.Dot(direction, top_world - obstacle.transform.position);
            float rightDot = Vector3.Dot(direction, right_world - obstacle.transform.position);
            if (topDot < 0f || rightDot <0f)
            {
                return true;
            }
            return false;
        }

        // When an axis crosses the ball, the hit distance must fall between the inner and outer
        // radius; outside that range the ball meets the axis but not the strip.
        if (topRay.collider != null)
        {
            if (topRay.distance < innerRadius || topRay.distance > outerRadius)
            {
                return false;
            }
        }

        if (rightRay.collider != null)
        {
            if (rightRay.distance < innerRadius || rightRay.distance > outerRadius)
            {
                return false;
            }
        }

        return true;
    }

}
