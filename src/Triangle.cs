/*
 * Three-stick triangle whose sticks are found by name. Its square box is 1.15 times one stick's
 * world height, and SetScale sets the root's x and y scale and then recomputes the box.
 */
using UnityEngine;

public class Triangle : ShapeBase
{
    public Triangle(GameObject triangle)
    {
        obstacle = triangle;
        spriteArray = new GameObject[3];
        spriteArray[0] = triangle.transform.Find("Stick1").gameObject;
        spriteArray[1] = triangle.transform.Find("Stick2").gameObject;
        spriteArray[2] = triangle.transform.Find("Stick3").gameObject;

        // sprite of stick1 is the same as others
        Sprite stickSprite = spriteArray[0].GetComponent<SpriteRenderer>().sprite;
        // Example: a stick 2 units tall at world scale 1 gives height 2.3.
        height = 1.15f * stickSprite.bounds.size.y * spriteArray[0].transform.lossyScale.y;
        width = height;
    }


    public void SetScale(float scale)
    {
        this.obstacle.transform.localScale = new Vector3(scale, scale, 1f);

        Sprite stickSprite = spriteArray[0].GetComponent<SpriteRenderer>().sprite;
        height = 1.15f * stickSprite.bounds.size.y * spriteArray[0].transform.lossyScale.y;
        width = height;
    }

}
