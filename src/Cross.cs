/*
 * Wraps a four-stick cross obstacle and keeps a square bounding size of twice one stick's scaled
 * length, recomputed when SetScale changes the scale.
 */
using UnityEngine;

public class Cross : ShapeBase
{
    public Cross(GameObject cross) : base()
    {
        obstacle = cross;

        spriteArray = new GameObject[4];
        spriteArray[0] = cross.transform.Find("Stick1").gameObject;
        spriteArray[1] = cross.transform.Find("Stick2").gameObject;
        spriteArray[2] = cross.transform.Find("Stick3").gameObject;
        spriteArray[3] = cross.transform.Find("Stick4").gameObject;

        Sprite sp = spriteArray[0].GetComponent<SpriteRenderer>().sprite;
        // Sprite bounds are unscaled, so lossyScale converts them to world units; for example, a
        // 1.5-unit stick at scale 2 gives a 6 by 6 box.
        height = 2f * sp.bounds.size.y * spriteArray[0].transform.lossyScale.y;
        width = height;
    }

    public void SetScale(float scale)
    {
        obstacle.transform.localScale = new Vector3(scale, scale, 1f);
        Sprite sp = spriteArray[0].GetComponent<SpriteRenderer>().sprite;
        height = 2f * sp.bounds.size.y * spriteArray[0].transform.lossyScale.y;
        width = height;
    }
}
