/*
 * Builds three banner rows of two Banners each, all sharing one passable color picked at random.
 * For each row, SetupBanners puts the passable color in a random column of one banner, reshuffles
 * the colors for the other, and sets up the row's ShuffleHorizontal with symmetric bounds and a
 * random ratio. The constructor must compute shuffleRange before SetupObstacle, because
 * SetupBanners reads it. A hit on any of the six banners counts as a collision.
 */
using UnityEngine;

public class Obstacle12 : ObstacleBase
{
    GameObject banner1, banner2, banner3;
    float shuffleRange;

    /// <summary>
    /// Slot 0 holds the child named "Banner1" and slot 1 holds "Banner2"; a missing child leaves
    /// its slot null.
    /// </summary>
    Banner[] banner1Array = new Banner[2], banner2Array = new Banner[2], banner3Array = new Banner[2];
    float minShuffleRatio = 1.5f, maxShuffleRatio = 2.5f;

    public Obstacle12(GameObject obstacle, GameObject colorChange) : base(obstacle, colorChange)
    {
        foreach (Transform child in obstacle.transform)
        {
            if (child.CompareTag("Shape"))
            {
                if (child.name == "RootBanner1")
                {
                    banner1 = child.gameObject;
                    CreateBanners(banner1, banner1Array);
                }
                else if (child.name == "RootBanner2")
                {
                    banner2 = child.gameObject;
                    CreateBanners(banner2, banner2Array);
                }
                else if (child.name == "RootBanner3")
                {
                    banner3 = child.gameObject;
                    CreateBanners(banner3, banner3Array);
                }
            }
        }
        // Banner width minus half the camera width: a banner 8 wide and a camera 10 wide give
        // bounds of -3 to 3.
        shuffleRange = banner1Array[0].GetWidth() - GameManager.instance.cameraWidth * 0.5f;
        SetupObstacle();
    }

    void CreateBanners(GameObject parent, Banner[] banners)
    {
        foreach (Transform child in parent.transform)
        {
            if (child.CompareTag("Shape"))
            {
                if (child.name == "Banner1")
                {
                    banners[0] = new Banner(child.gameObject);
                }
                else if (child.name == "Banner2")
                {
                    banners[1] = new Banner(child.gameObject);
                }
            }
        }
    }

    public override void SetupObstacle()
    {
        int passableColorIndex = Random.Range(0, GameConsts.COLORS.Length);
        SetupBanners(banner1Array, banner1, passableColorIndex);
        SetupBanners(banner2Array, banner2, passableColorIndex);
        SetupBanners(banner3Array, banner3, passableColorIndex);

        // Distance from the first row to the third, plus one banner height.
        height = banner3.transform.position.y - banner1.transform.position.y + banner1Array[0].GetHeight();
        // One row's two banners side by side.
        width = banner1Array[0].GetWidth() + banner1Array[1].GetWidth();
        SetColorChangeIndex(passableColorIndex);
    }

    void SetupBanners(Banner[] banners, GameObject bannerObject, int passableColorIndex)
    {
        // 0 to 3, because the int overload excludes 4.
        int passableColumn = Random.Range(0, 4);
        int[] indices = { 0, 1, 2, 3 };
        // Swaps values so the passable color lands in passableColumn, which works because indices
        // starts as the identity: column 1 and color 3 give {0,3,2,1}.
        int temp = indices[passableColumn];
        indices[passableColumn] = passableColorIndex;
        indices[passableColorIndex] = temp;
        // passableColumn is passed so the shuffle is given the slot that holds the passable color.
        ShuffleArrayWithException(indices, passableColumn);

        // Columns 2 and 3 set banners[0] first, and columns 0 and 1 set banners[1] first.
        if (passableColumn >= 2)
        {
            banners[0].SetupColor(indices, passableColumn);

            ShuffleArray(indices);
            // indices is a permutation, so the passable color occurs exactly once and this scan
            // finds its new column.
            for (int i = 0; i < indices.Length; i++)
            {
                if (indices[i] == passableColorIndex)
                {
                    passableColumn = i;
                }
            }
            banners[1].SetupColor(indices, passableColumn);
        }
        else
        {
            banners[1].SetupColor(indices, passableColumn);

            ShuffleArray(indices);
            for (int i = 0; i < indices.Length; i++)
            {
                if (indices[i] == passableColorIndex)
                {
                    passableColumn = i;
                }
            }
            banners[0].SetupColor(indices, passableColumn);
        }

        //shuffle
        ShuffleHorizontal shuffle = bannerObject.GetComponent<ShuffleHorizontal>();
        shuffle.leftBoundary = shuffleRange * -1;
        shuffle.rightBoundary = shuffleRange;
        // The ratio is drawn separately for each row.
        shuffle.ratio = Random.Range(minShuffleRatio, maxShuffleRatio);
    }

    public override bool CheckCollision(BallController ballController)
    {
        base.CheckCollision(ballController);
        foreach (Banner b in banner1Array)
        {
            if (b.CheckCollision(ballController))
            {
                return true;
            }
        }
        foreach (Banner b in banner2Array)
        {
            if (b.CheckCollision(ballController))
            {
                return true;
            }
        }
        foreach (Banner b in banner3Array)
        {
            if (b.CheckCollision(ballController))
            {
                return true;
            }
        }
        return false;
    }
}
