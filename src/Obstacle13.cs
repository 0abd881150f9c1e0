/*
 * Builds four Circles that each hold the same passable color in slot 0, with the other colors
 * reordered between them. They share one random parent scale and spin at one speed in alternating
 * directions. Height counts four circle heights and width counts one.
 */
using UnityEngine;

public class Obstacle13 : ObstacleBase
{
    Circle circle1, circle2, circle3, circle4;
    float minScale = 0.55f, maxScale = 0.85f,
                    minRotationSpeed = 90f, maxRotationSpeed = 140f;

    public Obstacle13(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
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
                else if (child.name == "Circle4")
                {
                    circle4 = new Circle(child.gameObject);
                }
            }
        }
        SetupObstacle();
    }

    public override void SetupObstacle()
    {
        // 0 to 3, since the int overload of Random.Range excludes its maximum.
        int passableIndex = Random.Range(0, GameConsts.COLORS.Length);
        int[] indices = { 0, 1, 2, 3 };
        // The swap puts the passable color at slot 0: passable 2 gives {2,1,0,3}.
        int temp = indices[0];
        indices[0] = passableIndex;
        indices[passableIndex] = temp;
        // Every call passes 0, the passable color's slot, and the shuffle runs again before each
        // later circle.
        ShuffleArrayWithException(indices, 0);

        circle1.SetupColor(indices, 0);
        ShuffleArrayWithException(indices, 0);
        circle2.SetupColor(indices, 0);
        ShuffleArrayWithException(indices, 0);
        circle3.SetupColor(indices, 0);
        ShuffleArrayWithException(indices, 0);
        circle4.SetupColor(indices, 0);

        float scale = Random.Range(minScale, maxScale);
        // Scaling goes on the parent, and each circle is then set to 1.
        obstacle.transform.localScale = new Vector3(scale, scale, 1);
        circle1.SetScale(1);
        circle2.SetScale(1);
        circle3.SetScale(1);
        circle4.SetScale(1);

        float rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);

        // Circles 1 and 3 turn one way and circles 2 and 4 the other, at equal speed.
        circle1.SetRotationSpeed(rotationSpeed);
        circle2.SetRotationSpeed(-rotationSpeed);
        circle3.SetRotationSpeed(rotationSpeed);
        circle4.SetRotationSpeed(-rotationSpeed);

        // Four times one circle's height, while width is a single circle's width.
        height = circle1.GetHeight() * 4;
        width = circle1.GetWidth();
        SetColorChangeIndex(circle1.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        // The base result is discarded, and the first circle that reports a hit ends the check.
        return (circle1.CheckCollision(ballController) || circle2.CheckCollision(ballController) ||
                circle3.CheckCollision(ballController) || circle4.CheckCollision(ballController));
    }
}
