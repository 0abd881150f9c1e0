/*
 * Two DotCircles share one passable color in slot 0, and each gets its own shuffled order of the
 * other three colors. Both are scaled by a common factor and spun at the same speed in opposite
 * directions. Size and color index come from the first circle, with width set equal to height.
 */
using UnityEngine;

public class Obstacle10 : ObstacleBase
{
    DotCircle circle1, circle2;
    float minScale = 0.9f, maxScale = 1.1f,
                    minRotationSpeed = 80f, maxRotationSpeed = 100f;

    public Obstacle10(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                if (child.name == "Circle1")
                {
                    circle1 = new DotCircle(child.gameObject);
                }
                else if (child.name == "Circle2")
                {
                    circle2 = new DotCircle(child.gameObject);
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
        // Collects the three non-passable colors, so COLORS needs exactly four entries for array
        // to be filled exactly.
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

        // indices[0] stays the passable color for both circles, and only slots 1 to 3 are refilled
        // after each shuffle.
        ShuffleArray(array);
        for (int i = 0; i < array.Length; i++)
        {
            indices[i + 1] = array[i];
        }
        circle1.SetupColor(indices, 0);

        // A second shuffle gives circle2 its own order of the other colors.
        ShuffleArray(array);
        for (int i = 0; i < array.Length; i++)
        {
            indices[i + 1] = array[i];
        }
        circle2.SetupColor(indices, 0);


        float scale = Random.Range(minScale, maxScale);
        // The factor multiplies each circle's current local scale instead of replacing it.
        circle1.SetScale(circle1.obstacle.transform.localScale.x * scale);
        circle2.SetScale(circle2.obstacle.transform.localScale.x * scale);

        //set rotation speeds
        float rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
        circle1.SetRotationSpeed(rotationSpeed);
        circle2.SetRotationSpeed(-rotationSpeed);

        //set initial rotations
        circle1.obstacle.transform.Rotate(0, 0, 215);
        circle2.obstacle.transform.Rotate(0, 0, 215);

        height = circle1.GetHeight();

        width = height;

        SetColorChangeIndex(circle1.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        return (circle1.CheckCollision(ballController) || circle2.CheckCollision(ballController));
    }
}
