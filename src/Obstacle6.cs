/*
 * Single cross obstacle: the child tagged Shape becomes a Cross with random colors, a scale of 0.8
 * to 1.0 and a spin of 100 to 140 degrees per second.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Obstacle6 : ObstacleBase
{
    private Cross cross;
    private float minScale = 0.8f;
    private float maxScale = 1.0f;
    private float minRotationSpeed = 100f;
    private float maxRotationSpeed = 140f;

    public Obstacle6(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                cross = new Cross(child.gameObject);
            }
        }

        SetupObstacle();

        // The random start angle is set on the cross child, not on the root that
        // SetColorChangeIndex parents the changer to, so the changer keeps its place below the
        // shape.
        cross.obstacle.transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));
    }

    public override void SetupObstacle()
    {
        cross.RandomColor();
        cross.SetScale(Random.Range(minScale, maxScale));
        cross.SetRotationSpeed(Random.Range(minRotationSpeed, maxRotationSpeed));

        // Read after SetScale so the box matches the chosen scale.
        this.height = cross.GetHeight();
        // Uses the cross's height for both sides.
        this.width = this.height;       // 4 sticks in a symmetrical cross
        SetColorChangeIndex(cross.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        // The cross's per-stick check decides.
        base.CheckCollision(ballController);
        return cross.CheckCollision(ballController);
    }
}
