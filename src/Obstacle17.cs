/*
 * Pairs a Circle and a Diamond that share a passable color in slot 0 but order the other colors
 * differently. Both are scaled through the parent and spun at equal speed in opposite directions.
 * Height, width and the color index all come from the diamond.
 */
using UnityEngine;

public class Obstacle17 : ObstacleBase
{
    /// <summary>
    /// Protected, so derived obstacles can reach the shapes.
    /// </summary>
    protected Diamond diamond;
    protected Circle circle;
    float minScale = 0.7f, maxScale = 0.9f,
                    minRotationSpeed = 50f, maxRotationSpeed = 90f;

    public Obstacle17(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                if (child.name == "Circle")
                {
                    circle = new Circle(child.gameObject);
                }
                else if (child.name == "Diamond")
                {
                    diamond = new Diamond(child.gameObject);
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
        diamond.SetupColor(indices, 0);

        float scale = Random.Range(minScale, maxScale);
        obstacle.transform.localScale = new Vector3(scale, scale, 1);
        // Each shape is given its own local scale, so the random factor acts only through the
        // parent.
        circle.SetScale(circle.obstacle.transform.localScale.x);
        diamond.SetScale(diamond.obstacle.transform.localScale.x);

        float rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
        // The circle takes the negated speed and the diamond the positive one.
        circle.SetRotationSpeed(-rotationSpeed);
        diamond.SetRotationSpeed(rotationSpeed);

        height = diamond.GetHeight();
        // Width is also the diamond's height, so the obstacle is treated as square.
        width = diamond.GetHeight();

        SetColorChangeIndex(diamond.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        // The base result is discarded, and the diamond is tested first.
        return (diamond.CheckCollision(ballController) || circle.CheckCollision(ballController));
    }
}
