/*
 * Wraps the single DotDiamond found under the "Shape" tag, gives it a random color and a scale
 * between 0.5 and 0.7, and copies its height and color index up.
 */
using UnityEngine;

public class Obstacle20 : ObstacleBase
{
    DotDiamond diamond;
    float minScale = 0.5f, maxScale = 0.7f;

    public Obstacle20(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                diamond = new DotDiamond(child.gameObject);
            }
        }
        SetupObstacle();
    }

    public override void SetupObstacle()
    {
        diamond.RandomColor();
        diamond.SetScale(Random.Range(minScale, maxScale));

        // Read after SetScale, which recomputes the diamond's height; width is not assigned here.
        height = diamond.GetHeight();
        SetColorChangeIndex(diamond.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        // The base result is discarded, and the diamond's band test and dot checks decide the
        // return value.
        base.CheckCollision(ballController);
        return diamond.CheckCollision(ballController);
    }
}
