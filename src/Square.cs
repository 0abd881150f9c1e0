/*
 * Four-stick square whose sticks are found by name. Its square box is 1.44 times one stick's world
 * height, and SetScale recomputes it because the root's scale feeds into lossyScale.
 */
using UnityEngine;

public class Square : ShapeBase {
    public Square(GameObject square)
    {
        obstacle = square;
        spriteArray = new GameObject[4];
        spriteArray[0] = square.transform.Find("Stick1").gameObject;
        spriteArray[1] = square.transform.Find("Stick2").gameObject;
        spriteArray[2] = square.transform.Find("Stick3").gameObject;
        spriteArray[3] = square.transform.Find("Stick4").gameObject;

        // sprite of stick1 is the same as others
        Sprite stickSprite = spriteArray[0].GetComponent<SpriteRenderer>().sprite;
        // Example: a stick 1 unit tall at world scale 0.5 gives height 0.72.
        height = 1.44f * stickSprite.bounds.size.y * spriteArray[0].transform.lossyScale.y;
        width = height;
    }


    public void SetScale(float scale)
    {
        this.obstacle.transform.localScale = new Vector3(scale, scale, 1f);

        Sprite stickSprite = spriteArray[0].GetComponent<SpriteRenderer>().sprite;
        height = 1.44f * stickSprite.bounds.size.y * spriteArray[0].transform.lossyScale.y;
        width = height;
    }
}
