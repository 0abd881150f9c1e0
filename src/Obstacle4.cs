/*
 * Same as Obstacle3 but with a Diamond: the base constructor first builds and sets up a Square,
 * then this constructor replaces it and runs SetupObstacle again on the Diamond.
 */
using UnityEngine;

public class Obstacle4 : Obstacle3
{
    public Obstacle4(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                square = new Diamond(child.gameObject);
            }
        }

        SetupObstacle();
    }
}
