/*
 * A ring of twenty dot sprites that reuses Circle's collision test, measuring its radii from the
 * first dot's size and its distance to the centre. SetupColor tints the dots in runs of five per
 * colour and records which colour is passable.
 */
using UnityEngine;

public class DotCircle : Circle
{
    private int dotCountPerColor = 5;

    public DotCircle (GameObject dotCircle) : base ()
    {
        obstacle = dotCircle;
        // Children fill the array in hierarchy order, and SetupColor colours them in that same
        // order.
        spriteArray = new GameObject[20];
        int idx = 0;
        foreach (Transform tr in dotCircle.transform)
        {
            spriteArray[idx] = tr.gameObject;
            ++idx;
        }

        // SpriteRenderer bounds are in world space, so this radius already includes scaling.
        float dotRadius = spriteArray[0].GetComponent<SpriteRenderer>().bounds.size.y * 0.5f;
        float centerDistance = (spriteArray[0].transform.position - obstacle.transform.position).magnitude;
        outerRadius = dotRadius + centerDistance;
        innerRadius = centerDistance - dotRadius;
        height = 2f * outerRadius;
        width = height;

        // Dividing by the dot's local scale gives originalRadius, the probe length used in
        // Circle's CheckCollision.
        originalRadius = outerRadius / spriteArray[0].transform.localScale.y;
    }

    public override void SetupColor(int[] colorIndices, int passableIndex)
    {
        for (int i = 0; i < colorIndices.Length; ++i)
        {
            for (int j = 0; j < dotCountPerColor; ++j)
            {
                // Colour i covers dots i*5 through i*5+4; for example, the third colour (i = 2)
                // covers dots 10 to 14.
                spriteArray[i * dotCountPerColor + j].GetComponent<SpriteRenderer>().color = GameConsts.COLORS[colorIndices[i]];
            }
        }

        // Stores the colour at the passable slot, not the slot number.
        colorIdx = colorIndices[passableIndex];
    }

    /// <summary>
    /// Recomputes the radii after rescaling but leaves originalRadius as it was set at
    /// construction.
    /// </summary>
    public void SetScale(float scale)
    {
        obstacle.transform.localScale = new Vector3(scale, scale, 1f);
        float dotRadius = spriteArray[0].GetComponent<SpriteRenderer>().bounds.size.y * 0.5f;
        float centerDistance = (spriteArray[0].transform.position - obstacle.transform.position).magnitude;
        outerRadius = dotRadius + centerDistance;
        innerRadius = centerDistance - dotRadius;
        height = 2f * outerRadius;
        width = height;
        
    }

}
