/*
 * Pairs a Circle and a Cross that share a passable color in slot 0 but order the other colors
 * differently. Both are scaled together through the parent and spun at equal speed in opposite
 * directions. Size and color index come from the circle, with width equal to height.
 */
using UnityEngine;

public class Obstacle14 : ObstacleBase
{
    Circle circle;
    Cross cross;
    float minScale = 0.7f, maxScale = 1.2f,
                    minRotationSpeed = 80f, maxRotationSpeed = 100f;

    public Obstacle14(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                if (child.name == "Circle")
                {
                    circle = new Circle(child.gameObject);
                }
                else if (child.name == "Cross")
                {
                    cross = new Cross(child.gameObject);
                }
            }
        }
        SetupObstacle();
    }

    public override void SetupObstacle()
    {
        int passableIndex = Random.Range(0, GameConsts.COLORS.Length);
        int[] indices = { 0, 1, 2, 3 };
        // The swap puts the passable color at slot 0 before any shuffle.
        int temp = indices[0];
        indices[0] = passableIndex;
        indices[passableIndex] = temp;

        // Passing 0 gives the shuffle the passable color's slot, and the shuffle runs again before
        // the cross.
        ShuffleArrayWithException(indices, 0);
        circle.SetupColor(indices, 0);
        ShuffleArrayWithException(indices, 0);
        cross.SetupColor(indices, 0);

        float scale = Random.Range(minScale, maxScale);
        obstacle.transform.localScale = new Vector3(scale, scale, 1);
        // Each shape is given its own current local scale, so only the parent's scale changes the
        // obstacle's size.
        circle.SetScale(circle.obstacle.transform.localScale.x);
        cross.SetScale(cross.obstacle.transform.localScale.x);

        float rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
        // The circle runs with the negated speed and the cross with the positive one.
        circle.SetRotationSpeed(-rotationSpeed);
        cross.SetRotationSpeed(rotationSpeed);

        height = circle.GetHeight();
        width = height;

        SetColorChangeIndex(circle.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        // The base result is discarded, and the method returns true if either shape reports a hit.
        base.CheckCollision(ballController);
        return (circle.CheckCollision(ballController) || cross.CheckCollision(ballController));
    }
}
