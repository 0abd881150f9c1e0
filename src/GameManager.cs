/*
 * Keeps one persistent manager across scenes that holds shared values: camera size and corners,
 * the last score, and a star count per obstacle name read from a JSON resource. The instance
 * getter finds or creates the object, and Awake destroys any later duplicate, so the first one
 * stays. Awake also caps the frame rate and starts analytics, player authentication, the ad and
 * cross-promotion triggers, and the rate prompt.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Maps each obstacle name to its star value from the obstacles resource; it stays empty if the
    /// file is missing or cannot be parsed.
    /// </summary>
    public Dictionary<string, int> obstaclesData = new Dictionary<string, int>();

    public float cameraHeight;
    public float cameraWidth;

    public int score;

    private static GameManager s_instance = null;
    public static GameManager instance
    {
        get
        {
            // Lazy lookup: an existing component in the scene is reused; otherwise a new
            // GameObject named GameManager is created with one.
            if (s_instance == null)
            {
                s_instance = GameObject.FindObjectOfType(typeof(GameManager)) as GameManager;

                // object not be created, we create a new one
                if (s_instance == null)
                {
                    GameObject mgr = new GameObject("GameManager");
                    s_instance = mgr.AddComponent<GameManager>();
                }
                DontDestroyOnLoad(s_instance.gameObject);
            }

            return s_instance;
        }
    }

    public Vector2[] cameraCorners;
    public int scale = 1;

    void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }
        else if (s_instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(s_instance.gameObject);

        Application.targetFrameRate = 60;

        TextAsset obstacleJsonText = Resources.Load("obstacles") as TextAsset;
        if (obstacleJsonText != null)
        {
            // A parse error or a duplicate name throws inside the try; the error is only logged,
            // and entries added before it stay in the dictionary.
            try
            {
                JsonData jsonData = JsonMapper.ToObject(obstacleJsonText.text);
                // Expects a top-level data array whose items carry a string name and an integer
                // star.
                foreach (JsonData item in jsonData["data"])
                {
                    obstaclesData.Add((string)item["name"], (int)item["star"]);
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
        }

        Umeng.Analytics.SetLogEnabled(true);
        Umeng.Analytics.StartWithAppKeyAndChannelId(GameConsts.UMENG_KEY, GameConsts.APPSTORE);

        UnityEngine.Social.localUser.Authenticate((bool success) => {
            Debug.Log("authenticate successfully.");
        });

        // When an ad is ready, audio is paused while it shows and the next ad is requested
        // afterwards; when none is ready, one is only requested, so an ad can be loaded for the
        // next trigger.
        EventTrigger.instance.SetTriggerCondition(GameConsts.TRIGGER_SHOWAD_ON_GAMEOVER, 0, 2, true, true, () => {
            if (Advertisement.instance.isAdPlayable())
            {
                AudioListener.pause = true;
                Advertisement.instance.ShowAd(() => {
                    AudioListener.pause = false;
                    Advertisement.instance.RequestAd(null);
                });
            }
            else
            {
                Advertisement.instance.RequestAd(null);
            }
        });
        // Requests the first ad at startup.
        Advertisement.instance.RequestAd(null);

        // The promotion pops up each time the home screen fires its trigger.
        EventTrigger.instance.SetTriggerCondition(GameConsts.TRIGGER_SHOW_CROSS_PROMOTION, 0, 1, true, false, () => {
            GameObject promotion = Instantiate(Resources.Load("CrossPromotion") as GameObject);
            promotion.GetComponent<CrossPromotionController>().SetImage(System.IO.Path.Combine(Application.streamingAssetsPath, "promotion.png"));
        });

        RateApp.instance.SetAppID(GameConsts.APPID);
        RateApp.instance.SetPromptCondition(GameConsts.TRIGGER_SHOW_RATE_PROMPT, 10, true);
    }

    /// <summary>
    /// Stores the visible size and its four corners around the origin, counter-clockwise from
    /// bottom-right; e.g. 10 by 20 gives (5,-10), (5,10), (-5,10), (-5,-10).
    /// </summary>
    public void SetCameraSize (float width, float height)
    {
        cameraWidth = width;
        cameraHeight = height;

        cameraCorners = new Vector2[4];
        cameraCorners[0] = new Vector2(width * 0.5f, height * -0.5f);
        cameraCorners[1] = new Vector2(width * 0.5f, height * 0.5f);
        cameraCorners[2] = new Vector2(width * -0.5f, height * 0.5f);
        cameraCorners[3] = new Vector2(width * -0.5f, height * -0.5f);
    }
}
