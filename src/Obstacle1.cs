/*
 * Wraps the one Circle found under the "Shape" tag, gives it a random color and a scale between
 * 0.7 and 1.1, and copies its size and color index up to the obstacle.
 */
using UnityEngine;

public class Obstacle1 : ObstacleBase
{
    Circle circle;
    float minScale = 0.7f, maxScale = 1.1f;

    public Obstacle1(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                circle = new Circle(child.gameObject);
            }
        }
        SetupObstacle();
    }

    public override void SetupObstacle()
    {
        circle.RandomColor();
        circle.SetScale(Random.Range(minScale, maxScale));
        // Read after SetScale so the stored sizes match the new scale.
        height = circle.GetHeight();
        width = circle.GetWidth();
        SetColorChangeIndex(circle.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        // The base result is discarded, and only the circle decides the return value.
        base.CheckCollision(ballController);
        return circle.CheckCollision(ballController);
    }

    public void SetParameters(float scale, float rotationSpeed)
    {
        circle.SetScale(scale);
        circle.SetRotationSpeed(rotationSpeed);
    }
}
