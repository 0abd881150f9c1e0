/*
 * Row of four sticks found by name. Width spans from Stick1's centre to Stick4's centre plus one
 * stick width, and it is measured once at construction. SetScale gives the sticks stepped scales
 * in one of two patterns and keeps the tallest stick's world height as the box height.
 * SetShuffleParams configures the ShuffleHorizontal mover on the root.
 */
using UnityEngine;

public class StickArray : ShapeBase {
    private float scaleStep = 0.2f;
    public StickArray(GameObject stickArray)
    {
        obstacle = stickArray;
        spriteArray = new GameObject[4];
        spriteArray[0] = obstacle.transform.Find("Stick1").gameObject;
        spriteArray[1] = obstacle.transform.Find("Stick2").gameObject;
        spriteArray[2] = obstacle.transform.Find("Stick3").gameObject;
        spriteArray[3] = obstacle.transform.Find("Stick4").gameObject;
        
        float stickWidth = spriteArray[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        // Measured from world positions before any SetScale call; later rescaling does not update
        // it.
        width = spriteArray[3].transform.position.x - spriteArray[0].transform.position.x + stickWidth;
    }


    // set the height of obstacle and the scale of every stick
    public void SetScale(float scale, bool decrease)
    {
        // With decrease true the scales of Stick1 to Stick4 are scale, -0.2, -0.4, -0.2, since the
        // step turns positive after index 2: scale 1.0 gives 1.0, 0.8, 0.6, 0.8.
        float current_scale = scale;
        // Reset so the running maximum below starts from zero.
        this.height = 0;
        if (decrease)
        {
            for (int i = 0; i < spriteArray.Length; i++)
            {
                spriteArray[i].gameObject.transform.localScale = new Vector3(current_scale, current_scale, 1f);

                // Measured after this stick's scale is set, so lossyScale already includes it.
                float spriteHeight = spriteArray[i].GetComponent<SpriteRenderer>().sprite.bounds.size.y * spriteArray[i].transform.lossyScale.y;
                if (spriteHeight > height)
                {
                    this.height = spriteHeight;
                }

                if (i == 2)
                {
                    current_scale += scaleStep;
                }
                else
                {
                    current_scale -= scaleStep;
                }
            }
        }
        else
        {
            // Walks from Stick4 down, so Stick1 to Stick4 get scale +0.2, +0.4, +0.2, +0: scale
            // 0.6 gives 0.8, 1.0, 0.8, 0.6.
            for (int i = spriteArray.Length - 1; i >= 0; i--)
            {
                spriteArray[i].gameObject.transform.localScale = new Vector3(current_scale, current_scale, 1f);

                float spriteHeight = spriteArray[i].GetComponent<SpriteRenderer>().sprite.bounds.size.y * spriteArray[i].transform.lossyScale.y;
                if (spriteHeight > height)
                {
                    this.height = spriteHeight;
                }

                if (i == 1)
                {
                    current_scale -= scaleStep;
                }
                else
                {
                    current_scale += scaleStep;
                }
            }
        }
    }

    // useful when shuffling, set shuffling speed and boundaries
    public void SetShuffleParams(float leftBoundary, float rightBoundary, float ratio)
    {
        // Only sets fields; ShuffleHorizontal copies ratio into its speed in Start, so a ratio set
        // after Start has no effect.
        ShuffleHorizontal shuffleHorizontal = obstacle.GetComponent<ShuffleHorizontal>();
        shuffleHorizontal.rightBoundary = rightBoundary;
        shuffleHorizontal.leftBoundary = leftBoundary;
        shuffleHorizontal.ratio = ratio;
    }


}
