/*
 * Single DotCircle obstacle: the child tagged Shape gets random colors, a scale of 0.7 to 1.2 and
 * a spin of 90 to 120 degrees per second. Its height, read after scaling, sizes a square box and
 * places the color changer, which takes the passable color.
 */
using UnityEngine;

public class Obstacle9 : ObstacleBase
{
    private DotCircle circle;
    private float minScale = 0.7f;
    private float maxScale = 1.2f;
    private float minRotationSpeed = 90f;
    private float maxRotationSpeed = 120f;
    
    public Obstacle9(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                circle = new DotCircle(child.gameObject);
            }
        }

        SetupObstacle();
    }

    public override void SetupObstacle()
    {
        circle.RandomColor();
        circle.SetScale(Random.Range(minScale, maxScale));
        circle.SetRotationSpeed(Random.Range(minRotationSpeed, maxRotationSpeed));
        this.height = circle.GetHeight();
        this.width = this.height;
        SetColorChangeIndex(circle.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        // The base answer is always false, so only the dot circle's own check decides.
        base.CheckCollision(ballController);
        return circle.CheckCollision(ballController);
    }
}
