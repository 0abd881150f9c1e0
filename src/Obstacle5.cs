/*
 * Triangle obstacle: the child tagged Shape is wrapped as a Triangle and given random colors, a
 * scale of 0.8 to 1.2 and a spin of 90 to 140 degrees per second, and the color changer is hung
 * below it with the passable color.
 */
using UnityEngine;

public class Obstacle5 : ObstacleBase
{
    private Triangle triangle;
    private float minScale = 0.8f;
    private float maxScale = 1.2f;
    private float minRotationSpeed = 90f;
    private float maxRotationSpeed = 140f;

    public Obstacle5(GameObject obstacle, GameObject colorChange) : base (obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                triangle = new Triangle(child.gameObject);
            }
        }

        SetupObstacle();
    }

    public override void SetupObstacle()
    {
        triangle.RandomColor();
        triangle.SetScale(Random.Range(minScale, maxScale));
        triangle.SetRotationSpeed(Random.Range(minRotationSpeed, maxRotationSpeed));

        // The box is treated as square, so width copies height; height is read after scaling
        // because SetScale recomputes it.
        this.height = triangle.GetHeight();
        this.width = this.height;
        SetColorChangeIndex(triangle.GetColorIndex());
    }


    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        return triangle.CheckCollision(ballController);
    }
}
