/*
 * Fills the game-over screen from the score held in GameManager: localized labels, the score, and
 * the saved best, which is updated on a new record. It then fires the ad trigger only for scores
 * above zero, fires the rate-prompt trigger, and submits the score to the leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.GameCenter;
using LitJson;

public class GameOverScript : MonoBehaviour {

    public Text scoreNameText;
    public Text scoreText;
    public Text bestNameText;
    public Text bestText;

    // Use this for initialization
    void Start () {
        SoundManager.instance.PauseBGM();

        Lang lang = Lang.instance;
        scoreNameText.text = lang.q("SCORE");
        bestNameText.text = lang.q("BEST SCORE");

        int score = GameManager.instance.score;

        scoreText.text = score.ToString();

        int highest = PlayerPrefs.GetInt(GameConsts.BEST_SCORE, 0);
        // A new record is saved first, so BEST shows the best as saved.
        if (score > highest)
        {
            highest = score;
            PlayerPrefs.SetInt(GameConsts.BEST_SCORE, score);
        }
        bestText.text = highest.ToString();

        if (score > 0)
        {
            EventTrigger.instance.EventOccurs(GameConsts.TRIGGER_SHOWAD_ON_GAMEOVER);
        }


        EventTrigger.instance.EventOccurs(GameConsts.TRIGGER_SHOW_RATE_PROMPT);
        NativeBridge.instance.SubmitScore(score, GameConsts.LEADERBOARD);
    }
	
    public void OnReplayClicked (Button btn)
    {
        // Disabled at once so that repeated taps during the fade start only one transition back to
        // scene 0.
        btn.interactable = false;
        SceneTransition.instance.FadeToScene(0, 0.9f);
        SoundManager.instance.ResumeBGM();
    }
}
