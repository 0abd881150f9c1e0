/*
 * Common base for obstacle wrappers: it holds the root object and the color-change object bound to
 * it, and it builds the matching subclass from a prefab name. Subclass constructors find their
 * shapes and call SetupObstacle. That method ends with SetColorChangeIndex once height is known,
 * which parents the changer to the root and puts it below the shape. The two visibility checks
 * compare positions against half of GameManager's camera height.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void GotStarEvent(int starColorIndex);

// Generic obstacle, extended by all levels are extended from this class
// Including shape and color change obstacles
public abstract class ObstacleBase : ShapeBase
{
    // Fired when player got star
    public event GotStarEvent gotStarEvent;

    // Color change obstacle bind to this shape instance
    public GameObject colorChange;

    // What's the direction of this obstacle
    private Vector2 direction;

    // How far the color change obstacle is from center shape
    public float colorChangeDistance = 1.2f;
    
    private static Dictionary<string, int> diffDic;
    public int difficulty = 1;

    /// <summary>
    /// Only stores the two objects; each subclass constructor then finds its shapes and calls
    /// SetupObstacle.
    /// </summary>
    public ObstacleBase(GameObject ob, GameObject colorChange)
    {
        this.colorChange = colorChange;
        this.obstacle = ob;
    }

    /// <summary>
    /// Any name outside these twenty, including one in a different letter case, returns null, so
    /// callers must check the result.
    /// </summary>
    public static ObstacleBase CreateObstacle(string name, GameObject ob, GameObject colorChange)
    {
        switch (name)
        {
            case "Obstacle1":
                return new Obstacle1(ob, colorChange);
            case "Obstacle2":
                return new Obstacle2(ob, colorChange);
            case "Obstacle3":
                return new Obstacle3(ob, colorChange);
            case "Obstacle4":
                return new Obstacle4(ob, colorChange);
            case "Obstacle5":
                return new Obstacle5(ob, colorChange);
            case "Obstacle6":
                return new Obstacle6(ob, colorChange);
            case "Obstacle7":
                return new Obstacle7(ob, colorChange);
            case "Obstacle8":
                return new Obstacle8(ob, colorChange);
            case "Obstacle9":
                return new Obstacle9(ob, colorChange);
            case "Obstacle10":
                return new Obstacle10(ob, colorChange);
            case "Obstacle11":
                return new Obstacle11(ob, colorChange);
            case "Obstacle12":
                return new Obstacle12(ob, colorChange);
            case "Obstacle13":
                return new Obstacle13(ob, colorChange);
            case "Obstacle14":
                return new Obstacle14(ob, colorChange);
            case "Obstacle15":
                return new Obstacle15(ob, colorChange);
            case "Obstacle16":
                return new Obstacle16(ob, colorChange);
            case "Obstacle17":
                return new Obstacle17(ob, colorChange);
            case "Obstacle18":
                return new Obstacle18(ob, colorChange);
            case "Obstacle19":
                return new Obstacle19(ob, colorChange);
            case "Obstacle20":
                return new Obstacle20(ob, colorChange);
            default:
                break;
        }

        return null;
    }

    public virtual void SetupObstacle()
    {
        // set it in child class
        return;
    }

    /// <summary>
    /// With no changer bound this does nothing. Otherwise the changer sits colorChangeDistance
    /// below the shape's lower edge: a shape 2 high centred at y 5 puts it at 5 - 1 - 1.2 = 2.8.
    /// </summary>
    protected void SetColorChangeIndex(int colorIndex)
    {
        if (this.colorChange == null)
        {
            return;
        }

        this.colorChange.transform.SetParent(obstacle.transform);
        this.colorChange.transform.position = obstacle.transform.position + new Vector3(0, -this.height * 0.5f - colorChangeDistance, 0f);
        this.colorChange.GetComponent<ColorChangeController>().SetColorIndex(colorIndex);
    }


    /// <summary>
    /// Always false; subclasses call it and return their shapes' own results instead.
    /// </summary>
    public override bool CheckCollision(BallController ballController)
    {
        return false;
    }

    public void SetDirection(Vector2 dir)
    {
        this.direction = dir;
    }

    // When this obstacle will show up from top of the camera
    public bool willObstacleShowup()
    {
        // True once the changer's lower edge, its centre minus half its height, is below half of
        // cameraHeight; it reads colorChange, so a changer must be bound.
        return (colorChange.transform.position.y - colorChange.GetComponent<ColorChangeController>().GetHeight() * 0.5) < GameManager.instance.cameraHeight * 0.5f;
    }

    // When this obstacle will disappear from bottom of the camera
    public bool willObstacleDisappear()
    {
        // True once the shape's top edge, its centre plus half its height, drops below minus half
        // of cameraHeight.
        return obstacle.transform.position.y + this.height * 0.5f < GameManager.instance.cameraHeight * -0.5f;
    }
}
