/*
 * Drives a play session: it listens to the ball's events, checks each running frame whether the
 * ball hits a tracked obstacle, and on a hit ends the game with sound, particles and a fade before
 * moving to the game-over scene. Obstacles sit in a list from lowest to highest. When the ball
 * reports reaching its highest point, the holder scrolls down, the lowest obstacle is destroyed
 * once it will disappear, and the hidden top one is shown while a new hidden one is spawned above
 * it. Each star shortens the gap between obstacles down to a minimum.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class GameController : MonoBehaviour {
    public enum GameState
    {
        Ready,
        Running,
        Over,
    }

    public GameState state;

	public Text scoreText;

    public GameObject cover;
    public GameObject obstacleHolder;
    public GameObject[] obstaclePrefabs;
    public GameObject colorChangePrefabs;

    public GameObject starParticle;
    public GameObject ballParticle;

    /// <summary>
    /// The gap between obstacle edges starts at the maximum and shrinks by the step for each star,
    /// never going below the minimum.
    /// </summary>
    public float maxObstacleDistance;
    public float minObstacleDistance;
    public float obstacleDistanceStep;

    private int arrayIndex;
    private BallController ballController;

    private int score;
    private float obstacleDistance;

    private Vector2 direction;

    public Vector2 Direction
    {
        get
        {
            return direction;
        }
    }

    /// <summary>
    /// Kept in vertical order: index 0 is the lowest obstacle, and the last entry is the inactive
    /// one queued above.
    /// </summary>
    public List<ObstacleBase> obstacles = new List<ObstacleBase>();

    private int obstacleCount;

    Vector2 newPosition;

    private Vector2 obstacleDirection = Vector2.up;

    /// <summary>
    /// Prefabs the spawner picks from at random; InitGame refills it with every prefab.
    /// </summary>
    List<GameObject> availableObstacles = new List<GameObject>();

    // Use this for initialization
    void Start () {
        // Requires a GameObject tagged Ball that carries a BallController; all the event handlers
        // below are fed by it.
        ballController = GameObject.FindGameObjectWithTag ("Ball").GetComponent<BallController>();

        ballController.ReachHighestEvent += OnBallReachHighest;
        ballController.CollisionWithShapeEvent += OnCollisionWithShape;
        ballController.CollisionWithStarEvent += OnCollisionWithStar;
        ballController.CollisionWithColorChangeEvent += OnCollisionWithColorChange;
        ballController.CollisionWithDirectionChangeEvent += OnCollisionWithDirectionChange;

        availableObstacles.Add(obstaclePrefabs[0]);

        InitGame();
    }

    /// <summary>
    /// Resets score, gap and ball colour, then places two copies of prefab 8: one at half the
    /// camera height, and a second, inactive one stacked a full gap above it.
    /// </summary>
    void InitGame()
    {
        state = GameState.Ready;

        arrayIndex = 0;

        score = 0;

        obstacleDistance = maxObstacleDistance;
        scoreText.text = score.ToString();

        cover.SetActive(false);

        availableObstacles.Clear();
        foreach (GameObject go in obstaclePrefabs)
        {
            availableObstacles.Add(go);
        }
        ballController.gameObject.GetComponent<SpriteRenderer>().color = GameConsts.COLORS[0];

        Vector3 ballPosition = new Vector3(0f, GameManager.instance.cameraHeight * 0.5f, 0f);
        ObstacleBase ob1 = CreateObstacle(obstaclePrefabs[8], ballPosition);
        ObstacleBase ob2 = CreateObstacle(obstaclePrefabs[8], ballPosition );

        // Centre-to-centre spacing is half of each height plus the gap; e.g. the first at y 5 with
        // height 4, the second with height 4 and a gap of 6: 5 + 2 + 2 + 6 = 15.
        ob2.obstacle.transform.position = new Vector3 (0f, ob1.obstacle.transform.position.y + ob1.GetHeight() * 0.5f + ob2.GetHeight() * 0.5f + obstacleDistance, 0f);
        ob2.obstacle.SetActive(false);
    }

    /// <summary>
    /// Instantiates the prefab under the holder along with a colour-change object at the same spot,
    /// wraps both in an ObstacleBase built from the prefab's name, and appends it to the list.
    /// </summary>
    ObstacleBase CreateObstacle (GameObject obstacleGO, Vector3 pos)
    {
        GameObject ob = Instantiate(obstacleGO, pos, Quaternion.identity);
        ob.transform.SetParent(obstacleHolder.transform);

        GameObject colorChange = Instantiate(colorChangePrefabs, pos, Quaternion.identity);

        // The prefab's name is passed rather than the clone's, because Unity adds (Clone) to the
        // names of instances.
        ObstacleBase obBase = ObstacleBase.CreateObstacle(obstacleGO.name, ob, colorChange);
        obstacles.Add(obBase);
        return obBase;
    }

    public void RemoveObstacle (ObstacleBase ob)
    {
        obstacles.Remove(ob);
    }

    void OnCollisionWithShape (GameObject shape)
    {
        BallCollide();
    }

    void OnCollisionWithColorChange (GameObject colorChange)
    {
        SoundManager.instance.PlayEffect(SoundManager.SoundType.COLOR_CHANGE);
    }

    void OnCollisionWithDirectionChange(Vector2 direction)
    {
    }

    void OnCollisionWithStar (GameObject star)
    {
        SoundManager.instance.PlayEffect(SoundManager.SoundType.STAR);

        score = score + 1;
        scoreText.text = score.ToString();

        obstacleDistance -= obstacleDistanceStep;
        // Clamp example: a gap of 3.2, step 0.5 and minimum 3 gives 2.7, which is raised back to
        // 3.
        obstacleDistance = obstacleDistance > minObstacleDistance ? obstacleDistance : minObstacleDistance;

        GameObject particle = Instantiate (starParticle, star.transform.position, Quaternion.identity);
        particle.transform.SetParent(obstacleHolder.transform);
        ParticleSystem pm = particle.GetComponent<ParticleSystem>();
        // The particle object is removed after one run of its system's main duration.
        Destroy(particle, pm.main.duration);
    }

    void Update()
    {
        if (state != GameState.Running)
        {
            return;
        }

        // Only the first hit counts; BallCollide sets the state to Over, so later frames skip
        // these checks.
        foreach (ObstacleBase ob in obstacles)
        {
            if (ob.CheckCollision(ballController))
            {
                BallCollide();
                break;
            }
        }
    }

    /// <summary>
    /// Freezes and hides the ball, spawns its burst, plays the cover's fade animation, and
    /// schedules GotoGameOver after 60% of the burst's duration.
    /// </summary>
    void BallCollide ()
    {
        SoundManager.instance.PlayEffect(SoundManager.SoundType.GAME_OVER);

        state = GameState.Over;

        ballController.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0f;
        ballController.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        GameObject particle = Instantiate (ballParticle, ballController.transform.position, Quaternion.identity);
        ballController.gameObject.SetActive(false);

        Color color = cover.GetComponent<Image>().color;
        color.a = 250;
        cover.SetActive(true);
        cover.GetComponent<Animator>().Play("Fadeout");

        Debug.Log("ball collied");

        ParticleSystem pm = particle.GetComponent<ParticleSystem>();
        Invoke("GotoGameOver", pm.main.duration * 0.6f);
    }

    void GotoGameOver()
    {
        // GameManager persists across scenes, so the game-over screen reads the score from there
        // before scene index 2 loads.
        GameManager.instance.score = score;
        SceneTransition.instance.FadeToScene(2, 0.9f);
    }

    private void ColorChange(object sender, int colorIndex)
    {
        SoundManager.instance.PlayEffect(SoundManager.SoundType.BUTTON);
    }

    private void OnBallReachHighest(object sender, float offset)
    {
        // Moving the holder down by the offset the ball reports scrolls every obstacle by that
        // amount at once.
        obstacleHolder.transform.position = new Vector3(0, obstacleHolder.transform.position.y - offset, 0f);

        if (obstacles.Count > 0)
        {
            ObstacleBase firstObstacle = obstacles[0];
            // Only the lowest obstacle is tested, so at most one is removed per event.
            if (firstObstacle.willObstacleDisappear())
            {
                Destroy(firstObstacle.obstacle);
                obstacles.Remove(firstObstacle);
            }


            // Checked again because the removal above may have emptied the list.
            if (obstacles.Count > 0)
            {
                ObstacleBase lastObstacle = obstacles[obstacles.Count - 1];
                // A new obstacle is queued only once the previously queued, inactive one is shown.
                if (!lastObstacle.obstacle.activeSelf)
                {
                    if (lastObstacle.willObstacleShowup())
                    {
                        lastObstacle.obstacle.SetActive(true);

                        int index = Random.Range(0, availableObstacles.Count);
                        // Spawned far up and hidden first, then moved one gap above the obstacle
                        // just shown, using the same spacing as InitGame.
                        ObstacleBase ob = CreateObstacle(availableObstacles[index], new Vector3(0f, 100f, 0f  ));
                        ob.obstacle.SetActive(false);
                        ob.obstacle.transform.position = new Vector3(0f, lastObstacle.obstacle.transform.position.y + lastObstacle.GetHeight() * 0.5f + ob.GetHeight() * 0.5f + obstacleDistance, 0f);

                        // Every new obstacle gets obstacleDirection, which stays Vector2.up in
                        // this class.
                        ob.SetDirection(obstacleDirection);
                    }
                }
            }

        }
    }

    void CalculateAvailableObstacles()
    {
        if (score == 1)
        {
            foreach (GameObject go in obstaclePrefabs)
            {
                availableObstacles.Add(go);
            }
        }
    }
}
