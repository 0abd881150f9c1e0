/*
 * Reuses Obstacle18's circle and triangle with a smaller scale range of 0.8 to 1, and takes height
 * and color index from the triangle.
 */
using UnityEngine;

public class Obstacle19 : Obstacle18
{
    /// <summary>
    /// C# runs these initializers before the base constructor, so they are already set when that
    /// constructor calls SetupObstacle.
    /// </summary>
    float minScale = 0.8f, maxScale = 1f,
                    minRotationSpeed = 60f, maxRotationSpeed = 100f;
    /// <summary>
    /// Obstacle18's constructor finds the shapes and calls SetupObstacle, which runs this override.
    /// </summary>
    public Obstacle19(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
    }

    public override void SetupObstacle()
    {
        int passableIndex = Random.Range(0, GameConsts.COLORS.Length);
        int[] indices = { 0, 1, 2, 3 };
        int temp = indices[0];
        indices[0] = passableIndex;
        indices[passableIndex] = temp;

        ShuffleArrayWithException(indices, 0);
        circle.SetupColor(indices, 0);
        ShuffleArrayWithException(indices, 0);
        triangle.SetupColor(indices, 0);

        float scale = Random.Range(minScale, maxScale);
        obstacle.transform.localScale = new Vector3(scale, scale, 1);
        circle.SetScale(circle.obstacle.transform.localScale.x);
        triangle.SetScale(triangle.obstacle.transform.localScale.x);

        float rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
        circle.SetRotationSpeed(-rotationSpeed);
        triangle.SetRotationSpeed(rotationSpeed);

        // Width is not assigned here.
        height = triangle.GetHeight();
        SetColorChangeIndex(triangle.GetColorIndex());
    }
}
