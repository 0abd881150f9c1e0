/*
 * A Square variant whose bounding size is recomputed from the first sprite's scaled height,
 * treated as a radius.
 */
using UnityEngine;

public class Diamond : Square
{
    public Diamond(GameObject diamond) : base (diamond)
    {
        Sprite sp = spriteArray[0].GetComponent<SpriteRenderer>().sprite;
        float radius = sp.bounds.size.y * spriteArray[0].transform.lossyScale.y;

        // Height is 2*sin60°*r and width 2*sin30°*r; with r = 2 that is about 3.46 tall and 2
        // wide.
        height = 2f * Mathf.Sin(Mathf.PI / 3f) * radius;
        width = 2f * Mathf.Sin(Mathf.PI / 6f) * radius;
    }

    public void SetScale (float scale)
    {
        obstacle.transform.localScale = new Vector3(scale, scale, 1f);
        Sprite sp = spriteArray[0].GetComponent<SpriteRenderer>().sprite;
        float radius = sp.bounds.size.y * spriteArray[0].transform.lossyScale.y;
        height = 2f * Mathf.Sin(Mathf.PI / 3f) * radius;
        width = 2f * Mathf.Sin(Mathf.PI / 6f) * radius;
    }

}
