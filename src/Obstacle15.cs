/*
 * Builds three Circles that carry the same passable color in slot 0, with the other colors
 * reordered between them. They share one random parent scale and spin at one speed, with the
 * middle circle turning against the outer two. Size and color index come from the first circle,
 * with width equal to height.
 */
using UnityEngine;

public class Obstacle15 : ObstacleBase
{
    Circle circle1, circle2, circle3;
    float minScale = 0.9f, maxScale = 1.2f,
                    minRotationSpeed = 50f, maxRotationSpeed = 90f;

    public Obstacle15(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                if (child.name == "Circle1")
                {
                    circle1 = new Circle(child.gameObject);
                }
                else if (child.name == "Circle2")
                {
                    circle2 = new Circle(child.gameObject);
                }
                else if (child.name == "Circle3")
                {
                    circle3 = new Circle(child.gameObject);
                }
            }
        }
        SetupObstacle();
    }

    public override void SetupObstacle()
    {
        // 0 to 3, because the int overload excludes its maximum, which keeps the swap below inside
        // the four-slot array.
        int passableIndex = Random.Range(0, GameConsts.COLORS.Length);
        int[] indices = { 0, 1, 2, 3 };
        // Swapping with slot 0 puts the passable color first: passable 3 gives {3,1,2,0}.
        int temp = indices[0];
        indices[0] = passableIndex;
        indices[passableIndex] = temp;

        // Each call gets 0, the passable color's slot, and runs before each circle.
        ShuffleArrayWithException(indices, 0);
        circle1.SetupColor(indices, 0);
        ShuffleArrayWithException(indices, 0);
        circle2.SetupColor(indices, 0);
        ShuffleArrayWithException(indices, 0);
        circle3.SetupColor(indices, 0);

        float scale = Random.Range(minScale, maxScale);
        obstacle.transform.localScale = new Vector3(scale, scale, 1);
        // Each circle is given its own local scale, so the random factor acts only through the
        // parent.
        circle1.SetScale(circle1.obstacle.transform.localScale.x);
        circle2.SetScale(circle2.obstacle.transform.localScale.x);
        circle3.SetScale(circle3.obstacle.transform.localScale.x);

        float rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);

        // circle1 and circle3 take the negated speed and circle2 takes the positive one.
        circle1.SetRotationSpeed(-rotationSpeed);
        circle2.SetRotationSpeed(rotationSpeed);
        circle3.SetRotationSpeed(-rotationSpeed);

        // Size comes from circle1 only.
        height = circle1.GetHeight();
        width = height;
        SetColorChangeIndex(circle1.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        return (circle1.CheckCollision(ballController) || circle2.CheckCollision(ballController) ||
        circle3.CheckCollision(ballController));
    }
}
