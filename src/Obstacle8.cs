/*
 * Two circles spin in opposite directions at one shared speed and are scaled by the same random
 * factor. Both use the same passable color in slot 0, and each gets its own shuffle of the other
 * three colors. The box and the color changer's place come from circle1 alone, and a hit on either
 * circle counts.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Obstacle8 : ObstacleBase
{
    private Circle circle1;
    private Circle circle2;
    private float minScale = 0.9f;
    private float maxScale = 1.1f;
    private float minRotationSpeed = 90f;
    private float maxRotationSpeed = 130f;

    public Obstacle8(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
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
        int commonColor = Random.Range(0, GameConsts.COLORS.Length);
        // Three slots because one of the four colors in GameConsts.COLORS is skipped below.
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

        int[] colorArray = new int[4];
        colorArray[0] = commonColor;
        ShuffleArray(restColor);
        for (int i = 0; i < restColor.Length; i++)
        {
            colorArray[i + 1] = restColor[i];
        }
        // Slot 0 holds commonColor for both circles, and SetupColor's default passableIndex of 0
        // makes it the color that passes.
        circle1.SetupColor(colorArray);

        ShuffleArray(restColor);
        for (int i = 0; i < restColor.Length; i++)
        {
            colorArray[i + 1] = restColor[i];
        }
        circle2.SetupColor(colorArray);

        // same scale for 2 circles
        float scale = Random.Range(minScale, maxScale);
        // Unlike the other obstacles, the factor multiplies the circle's current localScale.x: a
        // circle at 0.8 with factor 1.1 is set to 0.88.
        circle1.SetScale(circle1.obstacle.transform.localScale.x * scale);
        circle2.SetScale(circle2.obstacle.transform.localScale.x * scale);

        float rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
        circle1.SetRotationSpeed(rotationSpeed);
        circle2.SetRotationSpeed(-rotationSpeed);

        // circle2's size affects neither the box nor where the color changer goes.
        this.height = circle1.GetHeight();
        this.width = this.height;
        SetColorChangeIndex(circle1.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        // circle2 is not checked once circle1 reports a hit.
        return circle1.CheckCollision(ballController) || circle2.CheckCollision(ballController);
    }
}
