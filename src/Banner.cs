/*
 * Wraps a banner obstacle built from four child sprites and records its size: the height of one
 * sprite, and a width of four of those sprites side by side.
 */
using UnityEngine;

public class Banner : ShapeBase
{
    public Banner (GameObject banner) : base ()
    {
        obstacle = banner;

        spriteArray = new GameObject[4];
        spriteArray[0] = banner.transform.Find("Sprite1").gameObject;
        spriteArray[1] = banner.transform.Find("Sprite2").gameObject;
        spriteArray[2] = banner.transform.Find("Sprite3").gameObject;
        spriteArray[3] = banner.transform.Find("Sprite4").gameObject;

        height = spriteArray[0].GetComponent<SpriteRenderer>().bounds.size.y;
        width = spriteArray[0].GetComponent<SpriteRenderer>().bounds.size.x * spriteArray.Length;
    }
}
