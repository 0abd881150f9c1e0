using UnityEngine;

public abstract class ShapeBase
{
    // obstacle
    public GameObject obstacle;

    // record state of obstacle
    protected int colorIdx;
    protected int spriteIdx;  // index of the passable sprite of this obstacle

    // bounding box of this shape
    protected float height;
    protected float width;

    // do nothing constructor
    protected ShapeBase() {}

    public int GetColorIndex()
    {
        return colorIdx;
    }

    public float GetHeight()
    {
        return height;
    }

    public float GetWidth()
    {
        return width;
    }

    protected GameObject[] spriteArray; // SpriteArray is used for managing sprites color

    // Fisher-Yates Shuffle Algorithm
    protected int[] ShuffleArray(int[] indices)
    {
        for (int i = 0; i < indices.Length - 1; i++)
        {
            int temp = indices[i];
            // Range with int arguments excludes the upper bound, so j falls in i..Length-1 and
            // each permutation is equally likely.
            int randomIndex = UnityEngine.Random.Range(i, indices.Length);
            indices[i] = indices[randomIndex];
            indices[randomIndex] = temp;
        }
        return indices;
    }

    // Shuffle an array, but will not swap the element at exceptionIndex
    protected int[] ShuffleArrayWithException(int[] indices, int exceptionIndex)
    {
        for (int i = 0; i < indices.Length - 1; i++)
        {
            if (i == exceptionIndex)
            {
                continue;
            }

            int temp = indices[i];
            int randomIndex = 0;
            // For i left of the exception, the swap partner is drawn from either side of it, never
            // the excepted slot.
            if (exceptionIndex > i && i < indices.Length) // the element is left of exceptionIndex
            {
                int randomIndexLeft = UnityEngine.Random.Range(i, exceptionIndex);
                int randomIndexRight = UnityEngine.Random.Range(exceptionIndex + 1, indices.Length);
                // The right draw can only equal Length when the exception is the last index, since
                // the range is then empty and Range returns its minimum.
                if (randomIndexRight == indices.Length) // randomIndexRight overflow of index boundary
                {
                    randomIndex = randomIndexLeft;
                }
                else
                    randomIndex = UnityEngine.Random.Range(0, 2) == 0 ? randomIndexLeft : randomIndexRight;
            }
            else
            {
                // Reached only for i past the exception, so the excepted slot cannot be picked
                // here either.
                randomIndex = UnityEngine.Random.Range(i, indices.Length);
            }

            indices[i] = indices[randomIndex];
            indices[randomIndex] = temp;
        }
        return indices;
    }

    public virtual void RandomColor()
    {
        // All four colours are shuffled and slot 0 becomes passable; shapes with 3 sprites use
        // only the first three.
        int[] colors = new int[4] { 0, 1, 2, 3 };
        ShuffleArray(colors);
        SetupColor(colors, 0);
    }

    // set up color to sprites, specify the order of color
    // the sprite at passableIndex is Color Ignore color
    public virtual void SetupColor(int[] colorIndices, int passableIndex = 0)
    {
        for (int i = 0; i < spriteArray.Length; i++)
        {
            // set up color for sprite
            spriteArray[i].GetComponent<SpriteRenderer>().color = GameConsts.COLORS[colorIndices[i]];
            if (i == passableIndex)
            {
                // The passable sprite is moved to a no-collision layer so the ball goes through
                // it.
                spriteArray[i].layer = LayDef.NoCollision;
            }
            else
            {
                spriteArray[i].layer = LayDef.Shape;
            }
        }

        // colorIndices must have at least as many entries as spriteArray, and each value must
        // index GameConsts.COLORS.
        this.colorIdx = colorIndices[passableIndex];       // record which color ignore
        this.spriteIdx = passableIndex;
    }

    // check if this obstacle collide with ball
    public virtual bool CheckCollision(BallController ballController)
    {
        for (int i = 0; i < spriteArray.Length; i++)
        {
            // The passable sprite is skipped so touching it never counts as a hit.
            if (i == spriteIdx)
            {
                continue;
            }
            // Every sprite except the passable one needs a CollisionCheck component.
            if (spriteArray[i].gameObject.GetComponent<CollisionCheck>().CheckCollision())
            {
                return true;
            }
        }
        return false;
    }

    public virtual void SetRotationSpeed(float rotationSpeed)
    {
        this.obstacle.GetComponent<Rotator>().rotationSpeed = rotationSpeed;
    }
}
