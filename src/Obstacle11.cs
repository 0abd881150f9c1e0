/*
 * Two StickArrays put their passable color in mirrored slots. If the first array's passable slot
 * is p, the second uses 3 - p, and the other three colors are reshuffled for it. Each array gets a
 * random scale and a coin-flip flag, and both move between the same symmetric bounds with rates of
 * opposite sign.
 */
using UnityEngine;

public class Obstacle11 : ObstacleBase
{
    StickArray stickArray1, stickArray2;
    float minScale = 0.7f, maxScale = 0.85f;

    public Obstacle11(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                if (child.name == "StickArray1")
                {
                    stickArray1 = new StickArray(child.gameObject);
                }
                else if (child.name == "StickArray2")
                {
                    stickArray2 = new StickArray(child.gameObject);
                }
            }
        }
        SetupObstacle();
    }

    public override void SetupObstacle()
    {
        int[] indices = { 0, 1, 2, 3 };
        ShuffleArray(indices);

        // The int overload of Random.Range excludes its maximum, so this is 0 to 3.
        int passableIndex = Random.Range(0, indices.Length);
        stickArray1.SetupColor(indices, passableIndex);

        //shuffle StickArray2
        int[] array = new int[3];
        int j = 0;
        // Gathers the three colors outside the passable slot, by position in the shuffled indices.
        for (int i = 0; i < indices.Length; i++)
        {
            if (i != passableIndex)
            {
                array[j] = indices[i];
                j++;
            }
        }
        ShuffleArray(array);
        // Mirror slot: p=1 gives 2 and p=0 gives 3, and because 3 - p never equals p the passable
        // color always moves. With {2,0,3,1} and p=1, color 0 moves to slot 2 and slots 0, 1 and 3
        // take the shuffled {2,3,1}.
        indices[indices.Length - 1 - passableIndex] = indices[passableIndex];
        passableIndex = indices.Length - 1 - passableIndex;
        j = 0;
        for (int i = 0; i < indices.Length; i++)
        {
            if (i != passableIndex)
            {
                indices[i] = array[j];
                j++;
            }
        }
        stickArray2.SetupColor(indices, passableIndex);

        //set scales and positions
        stickArray1.SetScale(Random.Range(minScale, maxScale), Random.Range(0, 2) == 0);
        stickArray2.SetScale(Random.Range(minScale, maxScale), Random.Range(0, 2) == 0);
        // Bounds come from stickArray2's world x, so they mirror around zero.
        float shuffleRange = stickArray2.obstacle.transform.position.x;
        stickArray1.SetShuffleParams(shuffleRange * -1, shuffleRange, 1.2f);
        stickArray2.SetShuffleParams(shuffleRange * -1, shuffleRange, -1.2f);

        height = Mathf.Max(stickArray1.GetHeight(), stickArray2.GetHeight());
        // Width adds the two arrays, and height takes the taller one.
        width = stickArray1.GetWidth() + stickArray2.GetWidth();

        SetColorChangeIndex(stickArray1.GetColorIndex());
    }

    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        if (stickArray1.CheckCollision(ballController)
            || stickArray2.CheckCollision(ballController))
        {
            return true;
        }
        return false;
    }
}
