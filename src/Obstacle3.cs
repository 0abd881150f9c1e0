/*
 * Wraps a prefab whose child tagged Shape becomes a Square, then gives that square random colors,
 * scale and spin and places the bound color-change object below it. Whether the ball is hit is
 * decided by the square's own sticks.
 */
using UnityEngine;

public class Obstacle3 : ObstacleBase
{
    protected Square square;
    private float minRotationSpeed = 90f;
    private float maxRotationSpeed = 140f;
    private float minScale = 0.7f;
    private float maxScale = 1.0f;

    public Obstacle3(GameObject obstacle, GameObject colorChange)
        : base(obstacle, colorChange)
    {
        // If several children carry the Shape tag the last one wins; with none, square stays null
        // and the SetupObstacle call below cannot run.
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                square = new Square(child.gameObject);
            }
        }

        SetupObstacle();
    }


    public override void SetupObstacle()
    {
        square.RandomColor();
        square.SetScale(Random.Range(minScale, maxScale));

        square.SetRotationSpeed(Random.Range(minRotationSpeed, maxRotationSpeed));

        // Height is read after SetScale so it reflects the new scale, and SetColorChangeIndex
        // needs it to place the color changer.
        this.height = square.GetHeight();
        this.width = this.height;
        SetColorChangeIndex(square.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        return square.CheckCollision(ballController);
    }
}
