/*
 * Pairs a Circle and a Triangle that share a passable color in slot 0 but order the other colors
 * differently. Both are scaled through the parent and spun in opposite directions. Height and
 * color index come from the circle, and width is not assigned in this class.
 */
using UnityEngine;

public class Obstacle18 : ObstacleBase
{
    /// <summary>
    /// Protected so Obstacle19 can set up the same two shapes its own way.
    /// </summary>
    protected Circle circle;
    protected Triangle triangle;
    float minScale = 0.9f, maxScale = 1.2f,
                    minRotationSpeed = 60f, maxRotationSpeed = 100f;

    public Obstacle18(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                if (child.name == "Circle")
                {
                    circle = new Circle(child.gameObject);
                }
                else if (child.name == "Triangle")
                {
                    triangle = new Triangle(child.gameObject);
                }
            }
        }
        SetupObstacle();
    }

    public override void SetupObstacle()
    {
        int passableIndex = Random.Range(0, GameConsts.COLORS.Length);
        int[] indices = { 0, 1, 2, 3 };
        // The swap puts the passable color at slot 0, and each ShuffleArrayWithException call
        // below is given that slot.
        int temp = indices[0];
        indices[0] = passableIndex;
        indices[passableIndex] = temp;

        ShuffleArrayWithException(indices, 0);
        circle.SetupColor(indices, 0);
        ShuffleArrayWithException(indices, 0);
        triangle.SetupColor(indices, 0);

        float scale = Random.Range(minScale, maxScale);
        obstacle.transform.localScale = new Vector3(scale, scale, 1);
        // Each shape is given its own local scale, so the random factor acts only through the
        // parent.
        circle.SetScale(circle.obstacle.transform.localScale.x);
        triangle.SetScale(triangle.obstacle.transform.localScale.x);

        float rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
        // The circle takes the negated speed and the triangle the positive one.
        circle.SetRotationSpeed(-rotationSpeed);
        triangle.SetRotationSpeed(rotationSpeed);

        height = circle.GetHeight();
        SetColorChangeIndex(circle.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        // The base result is discarded, and the method returns true if either shape reports a hit.
        return (circle.CheckCollision(ballController) || triangle.CheckCollision(ballController));
    }
}
