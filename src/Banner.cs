using UnityEngine;

public class Banner : ShapeBase
{
    public Banner (GameObject cross) : base ()
    {
        obstacle = cross;

        spriteArray = new GameObject[4];
        spriteArray[0] = cross.transform.Find("Sprite1").gameObject;
        spriteArray[1] = cross.transform.Find("Sprite2").gameObject;
        spriteArray[2] = cross.transform.Find("Sprite3").gameObject;
        spriteArray[3] = cross.transform.Find("Sprite4").gameObject;

        height = spriteArray[0].GetComponent<SpriteRenderer>().bounds.size.y;
        width = spriteArray[0].GetComponent<SpriteRenderer>().bounds.size.x * spriteArray.Length;
    }
}
