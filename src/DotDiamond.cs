/*
 * Builds a diamond of dot sprites from a GameObject's children and colors them in groups of
 * eleven, one group per color slot. It reports a hit when the ball is within the diamond's
 * vertical extent and any polled CollisionCheck component fires. The constructor and SetScale both
 * work out height and width from four named corner dots, so these sizes are read again after every
 * scale change. SetupColor puts one group on the non-colliding layer and records that group's
 * color index.
 */
using UnityEngine;

public class DotDiamond : ShapeBase
{
    /// <summary>
    /// Holds the CollisionCheck of each child from index 11 onward; the first eleven children are
    /// not polled.
    /// </summary>
    CollisionCheck[] collisionCheckArray;
    /// <summary>
    /// Sizes both arrays: 44 sprites for four color slots and 33 collision checks.
    /// </summary>
    int dotCountPerColor = 11;
    public DotDiamond(GameObject diamond)
    {
        obstacle = diamond;
        spriteArray = new GameObject[dotCountPerColor * 4];
        collisionCheckArray = new CollisionCheck[dotCountPerColor * 3];
        int i = 0;
        // Children are taken in hierarchy order, and more than 44 children would overrun
        // spriteArray.
        foreach (Transform child in diamond.transform)
        {
            spriteArray[i] = child.gameObject;
            if (i >= dotCountPerColor)
            {
                collisionCheckArray[i - dotCountPerColor] = child.GetComponent<CollisionCheck>();
            }
            i++;
        }

        Transform top = diamond.transform.Find("Dot44"),
                        bottom = diamond.transform.Find("Dot22");
        // Center-to-center distance plus one dot's height: top at 3, bottom at -3 and a dot 0.5
        // tall give 6.5.
        height = top.position.y - bottom.position.y
        + top.GetComponent<SpriteRenderer>().bounds.size.y;

        Transform right = diamond.transform.Find("Dot11"),
                        left = diamond.transform.Find("Dot33");
        width = right.position.x - left.position.x
        + top.GetComponent<SpriteRenderer>().bounds.size.x;
    }

    public void SetScale(float scale)
    {
        obstacle.transform.localScale = new Vector3(scale, scale, 1);
        Transform top = obstacle.transform.Find("Dot44"),
                        bottom = obstacle.transform.Find("Dot22");
        // Recomputed because world positions and sprite bounds change with the new local scale.
        height = top.position.y - bottom.position.y
        + top.GetComponent<SpriteRenderer>().bounds.size.y;
        Transform right = obstacle.transform.Find("Dot11"),
                        left = obstacle.transform.Find("Dot33");
        width = right.position.x - left.position.x
        + top.GetComponent<SpriteRenderer>().bounds.size.x;
    }

    public override void SetupColor(int[] colorIndices, int passableIndex)
    {
        for (int i = 0; i < colorIndices.Length; i++)
        {
            for (int j = 0; j < dotCountPerColor; j++)
            {
                // Slot i owns sprites i*11 through i*11+10, so slot 2 owns sprites 22 to 32.
                spriteArray[i * dotCountPerColor + j].GetComponent<SpriteRenderer>().color = GameConsts.COLORS[colorIndices[i]];
                if (passableIndex == i)
                {
                    spriteArray[i * dotCountPerColor + j].gameObject.layer = LayDef.NoCollision;
                }
                else
                {
                    spriteArray[i * dotCountPerColor + j].gameObject.layer = LayDef.Shape;
                }
            }
        }
        // Stores the color of the passable group, not its slot number.
        colorIdx = colorIndices[passableIndex];
    }

    public override bool CheckCollision(BallController ballController)
    {
        // Quick band test: a ball above or below half the height around the center returns false
        // without polling any component.
        if (ballController.transform.position.y < obstacle.transform.position.y - height * 0.5f
            || ballController.transform.position.y > obstacle.transform.position.y + height * 0.5f)
        {
            return false;
        }
        foreach (CollisionCheck c in collisionCheckArray)
        {
            if (c.CheckCollision())
            {
                return true;
            }
        }
        return false;
    }
}
