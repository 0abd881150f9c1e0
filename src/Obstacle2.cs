/*
 * Places two Circles side by side that share a passable color in slot 0 and spin in opposite
 * directions. Their scales always add up to 1, and each circle's x position is stretched by the
 * same ratio as its scale. Height takes the taller circle and width adds the two, while the color
 * index comes from circle2.
 */
using UnityEngine;

public class Obstacle2 : ObstacleBase
{
    Circle circle1, circle2;

    float minRotationSpeed = 50 * 2, maxRotationSpeed = 70 * 2,
                    minScale = 0.35f, maxScale = 0.65f;

    public Obstacle2(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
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
            }
        }
        SetupObstacle();
    }

    public override void SetupObstacle()
    {
        int passableIndex = Random.Range(0, GameConsts.COLORS.Length);
        int[] array = new int[3];
        int j = 0;
        // Gathers the three non-passable colors, so COLORS needs exactly four entries to fill
        // array exactly.
        for (int i = 0; i < GameConsts.COLORS.Length; i++)
        {
            if (i != passableIndex)
            {
                array[j] = i;
                j++;
            }
        }

        int[] indices = new int[4];
        indices[0] = passableIndex;

        // indices[0] keeps the passable color, and only slots 1 to 3 are refilled from each
        // shuffle.
        ShuffleArray(array);
        for (int i = 0; i < array.Length; i++)
        {
            indices[i + 1] = array[i];
        }
        circle1.SetupColor(indices, 0);
        ShuffleArray(array);
        for (int i = 0; i < array.Length; i++)
        {
            indices[i + 1] = array[i];
        }
        circle2.SetupColor(indices, 0);

        float rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
        circle1.SetRotationSpeed(rotationSpeed);
        circle2.SetRotationSpeed(-rotationSpeed);

        // With scale1 between 0.35 and 0.65, scale2 falls in the same range.
        float scale1 = Random.Range(minScale, maxScale),
                scale2 = 1 - scale1;
        float pos1 = circle1.obstacle.transform.position.x,
                pos2 = circle2.obstacle.transform.position.x;
        // The ratio is taken against the local scale as it stands before SetScale: x 2, old scale
        // 0.5 and new scale 0.4 give 1.6.
        pos1 *= scale1 / circle1.obstacle.transform.localScale.x;
        pos2 *= scale2 / circle2.obstacle.transform.localScale.x;
        circle1.SetScale(scale1);
        circle2.SetScale(scale2);
        // Keeps y and sets z to 0.
        circle1.obstacle.transform.position = new Vector3(pos1,
        circle1.obstacle.transform.position.y, 0);
        circle2.obstacle.transform.position = new Vector3(pos2,
        circle2.obstacle.transform.position.y, 0);

        height = Mathf.Max(circle1.GetHeight(), circle2.GetHeight());
        width = circle1.GetWidth() + circle2.GetWidth();
        SetColorChangeIndex(circle2.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        return circle1.CheckCollision(ballController) || circle2.CheckCollision(ballController);
    }
}
