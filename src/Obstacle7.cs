/*
 * Two crosses side by side spin in opposite directions at one shared speed. Both use the same
 * passable color in slot 0, and each gets its own shuffle of the other three colors. Their scales
 * add up to 1, and each cross's x position is rescaled along with it, so the pair keeps its
 * spacing in proportion. The box is the taller height by the summed widths, and a hit on either
 * cross counts.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


public class Obstacle7 : ObstacleBase
{
    private Cross cross1;
    private Cross cross2;
    private float minScale = 0.35f;
    private float maxScale = 0.65f;
    private float minRotationSpeed = 110f;
    private float maxRotationSpeed = 140f;

    public Obstacle7(GameObject obstacle, GameObject colorChange) : base (obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                // The crosses are told apart by child name; a Shape child with any other name is
                // ignored.
                if (child.name == "Cross1")
                {
                    cross1 = new Cross(child.gameObject);
                }
                else if (child.name == "Cross2")
                {
                    cross2 = new Cross(child.gameObject);
                }
            }
        }

        SetupObstacle();
    }

    public override void SetupObstacle()
    {
        // passable color is the same for both crosses
        int commonColor = Random.Range(0, GameConsts.COLORS.Length);
        // Three slots because the loop skips exactly one color, so this needs GameConsts.COLORS to
        // hold four entries.
        int[] restColor = new int[3];
        int index = 0;
        for (int i = 0; i < GameConsts.COLORS.Length; i++)
        {
            if (i != commonColor)
            {
                restColor[index] = i;
                index++;
            }
        }

        // Example: commonColor 2 gives restColor {0,1,3}, and after the shuffle colorArray might
        // be {2,3,0,1}; slot 0 passes because SetupColor defaults passableIndex to 0.
        int[] colorArray = new int[4];
        colorArray[0] = commonColor;
        ShuffleArray(restColor);
        for (int i = 0; i < restColor.Length; i++)
        {
            colorArray[i + 1] = restColor[i];
        }
        cross1.SetupColor(colorArray);

        // make the color position of cross2 different
        ShuffleArray(restColor);
        for (int i = 0; i < restColor.Length; i++)
        {
            colorArray[i + 1] = restColor[i];
        }
        cross2.SetupColor(colorArray);

        // set up rotation speed
        float rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
        cross1.SetRotationSpeed(rotationSpeed);
        cross2.SetRotationSpeed(-rotationSpeed);    // opposite direction to cross1

        float scale = Random.Range(minScale, maxScale);
        // With the 0.35 to 0.65 range, scale2 also lands in that range: 0.4 gives 0.6.
        float scale2 = 1f - scale;                   // x1 + x2 = 1
        float horizontalOffset = cross1.obstacle.transform.position.x;
        float horizontalOffset2 = cross2.obstacle.transform.position.x;
        // The offset is divided by the cross's current localScale.x and multiplied by the new
        // scale: a cross at x 1.0 with scale 0.5 that is set to 0.3 moves to x 0.6.
        horizontalOffset = horizontalOffset * scale / cross1.obstacle.transform.localScale.x;
        horizontalOffset2 = horizontalOffset2 * scale2 / cross2.obstacle.transform.localScale.x;

        cross1.SetScale(scale);
        cross2.SetScale(scale2);
        cross1.obstacle.transform.position = new Vector3(horizontalOffset, cross1.obstacle.transform.position.y, 0);
        cross2.obstacle.transform.position = new Vector3(horizontalOffset2, cross2.obstacle.transform.position.y, 0);


        // Both sizes are read after SetScale so they match the new scales.
        this.height = Mathf.Max(cross1.GetHeight(), cross2.GetHeight());
        this.width = cross1.GetWidth() + cross2.GetWidth();

        // cross1's passable color is the common color, so the changer matches both crosses.
        SetColorChangeIndex(cross1.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        // cross2 is not checked once cross1 reports a hit.
        return cross1.CheckCollision(ballController) || cross2.CheckCollision(ballController);
    }
}
