/*
 * Plays the game through its own scenes and checks what it shows, saves and prints. Each test
 * drives the host with frames, taps and button clicks from GameTest. It then reads back the
 * printed log lines for audio, bridge and ad calls, the text of named labels, PlayerPrefs values
 * and the current scene number. The turn and slide checks read one frame as a sixtieth of a
 * second, and the frame counts used for timing rest on that rate. Count tallies how often a log
 * line was repeated, for ads and rate prompts.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test for each thing the game does, played through the player's scenes.
public class PlayTests : GameTest
{
    /// <summary>
    /// Regex.Escape makes part match literally, so dots or brackets in a log line are not read as a
    /// pattern; matches don't overlap, so Count("ab ab", "ab") gives 2.
    /// </summary>
    static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Fact]
    public void StartOpensHomeWithServicesMusicAndOneDispatcher()
    {
        // The first frame runs the home scene's start-up, which makes the service, ad and music
        // calls checked below.
        Host.Frame();
        string said = Said();
        Assert.Equal(0, Host.scene);
        Assert.Contains("Umeng: start with app key " + GameConsts.UMENG_KEY, said);
        Assert.Contains("request gdt 0", said);
        Assert.True(GDT.instance.IsInterstialShowable());
        Assert.Contains("audio: play music", said);

        // Reloading the home scene must not duplicate the objects that outlive a scene; Single
        // fails if a second dispatcher, sound manager or game manager now sits beside the first.
        Host.LoadScene(0);
        Host.Frame();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<UnityMainThreadDispatcher>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GameManager>());

        // The saved setting keeps the music off at the next start.
        PlayerPrefs.SetInt(GameConsts.MUSIC_SETTING, 0);
        Scenes.Register(7);
        Host.LoadScene(0);
        Host.Frame();
        Assert.DoesNotContain("play music", Said());
    }

    [Fact]
    public void PlayFadesToTheGame()
    {
        Click("PlayButton");
        // The play button is disabled in the same frame as the click, before the fade has
        // finished.
        Assert.False(Find<Button>().interactable);
        // The scene change lands after more than 50 frames and within 60, counted from the click's
        // frame.
        Wait(50);
        Assert.Equal(0, Host.scene);
        Wait(10);
        Assert.Equal(1, Host.scene);
        Assert.Equal("0", Text("ScoreText"));
    }

    [Fact]
    public void CrossPromotionShowsAfterTwoSecondsAndGoes()
    {
        // At sixty frames a second, 110 frames fall short of two seconds and 122 pass them, so the
        // promotion has to appear in between.
        Wait(110);
        Assert.Null(Find<CrossPromotionController>());
        Wait(12);
        CrossPromotionController promotion = Find<CrossPromotionController>();
        Assert.Equal(64, promotion.promotionImage.sprite.texture.width);
        Click("PromotionImage");
        Assert.Contains("NativeBridge: open app com.welvefen.numberpuzzle in the store", Said());
        Assert.Null(Find<CrossPromotionController>());

        // Firing the trigger's event directly brings the promotion back without the wait; closing
        // it must make no bridge call, which DoesNotContain checks.
        EventTrigger.instance.EventOccurs(GameConsts.TRIGGER_SHOW_CROSS_PROMOTION);
        Click("CloseButton");
        Assert.Null(Find<CrossPromotionController>());
        Assert.DoesNotContain("NativeBridge", Said());
    }

    [Fact]
    public void ButtonsToggleMusicRateMoreRankAndShare()
    {
        // Said() clears the start-up output, so the checks below see only what the clicks print.
        Host.Frame();
        Said();
        Click("SoundButton");
        Assert.Contains("audio: pause music", Said());
        // The default passed to GetInt is the opposite of the value expected, here and below, so
        // each check fails if the setting was never written.
        Assert.Equal(0, PlayerPrefs.GetInt(GameConsts.MUSIC_SETTING, 1));
        Click("SoundButton");
        Assert.Contains("audio: play music", Said());
        Assert.Equal(1, PlayerPrefs.GetInt(GameConsts.MUSIC_SETTING, 0));

        Click("RateButton");
        Click("MoreButton");
        Click("RankButton");
        string said = Said();
        Assert.Contains("NativeBridge: rate app", said);
        Assert.Contains("NativeBridge: more games " + GameConsts.ARTIST_URL, said);
        Assert.Contains("NativeBridge: show leaderboard " + GameConsts.LEADERBOARD, said);

        // The score is set before scene 2 loads, so the share message carries the 4.
        GameManager.instance.score = 4;
        Host.LoadScene(2);
        // Host.Click is called without the extra frame that Click adds, so the log can be read
        // while the capture is still pending.
        Assert.True(Host.Click("ShareButton"));
        said = Said();
        Assert.Contains("screen capture: Screenshot.png", said);
        // The capture is written at the end of the frame; the share waits for it.
        Assert.DoesNotContain("NativeBridge: share", said);
        Host.Frame();
        Assert.Contains("NativeBridge: share Screenshot.png with \"Wow! I got 4 points", Said());
    }

    [Fact]
    public void TapJumpsTheBallAndItRestsAgain()
    {
        GameController gc = Game();
        BallController ball = Find<BallController>();
        Assert.Equal(GameController.GameState.Ready, gc.state);
        // The tap is handled over this frame and the next two before the state reads Running.
        Tap();
        Wait(2);
        Assert.Equal(GameController.GameState.Running, gc.state);
        Wait(10);
        Assert.True(ball.transform.position.y > -3f);
        Wait(60);
        Assert.Equal(GameController.GameState.Ready, gc.state);
        // After about 70 frames the ball has come down to its rest height of -4, to three decimal
        // places, and the game is Ready again.
        Assert.Equal(-4f, ball.transform.position.y, 3);
    }

    [Fact]
    public void ClimbingScrollsTheWorldShowsTheWaitingObstacleAndRemovesTheLeftOne()
    {
        GameController gc = Game();
        BallController ball = Find<BallController>();
        ObstacleBase first = gc.obstacles[0], waiting = gc.obstacles[1];
        float y = first.obstacle.transform.position.y;
        // The ball is put 2 above the height it may reach; the game pulls it back to that height
        // and moves the world down by the surplus, so the first obstacle drops by exactly 2.
        ball.transform.position = new Vector3(0f, ball.GetMaxHeight() + 2f, 0f);
        Host.Frame();
        Assert.Equal(ball.GetMaxHeight(), ball.transform.position.y, 3);
        Assert.Equal(y - 2f, first.obstacle.transform.position.y, 3);

        // Each frame scrolls the world down by another 2 until the first obstacle is destroyed;
        // the bound of 12 keeps the loop finite, and the check after it fails if removal never
        // happened.
        for (int i = 0; i < 12 && first.obstacle != null; i++)
        {
            ball.transform.position = new Vector3(0f, ball.GetMaxHeight() + 2f, 0f);
            Host.Frame();
        }
        // The check uses the == operator, under which a destroyed Unity object counts as null
        // though the reference is still held.
        Assert.True(first.obstacle == null);
        Assert.True(waiting.obstacle.activeSelf);
        // The waiting obstacle has moved to the front. The newest one, at the end, is still hidden
        // and lies above the one shown before it.
        Assert.Equal(waiting, gc.obstacles[0]);
        ObstacleBase next = gc.obstacles[gc.obstacles.Count - 1], shown = gc.obstacles[gc.obstacles.Count - 2];
        Assert.False(next.obstacle.activeSelf);
        Assert.True(shown.obstacle.activeSelf);
        Assert.True(next.obstacle.transform.position.y > shown.obstacle.transform.position.y);
    }

    [Fact]
    public void ColorChangerGivesTheBallThePassableColour()
    {
        GameController gc = Game();
        BallController ball = Find<BallController>();
        ObstacleBase ob = gc.obstacles[0];
        int passable = ob.colorChange.GetComponent<ColorChangeController>().GetColorIndex();
        // With four colours, (passable + 1) % 4 always differs from the passable one; for example,
        // passable 3 gives the ball colour 0.
        ball.SetColorIndex((passable + 1) % 4);
        Said();
        BallTo(ob.colorChange.transform.position);
        Assert.Equal(GameConsts.COLORS[passable], ball.GetComponent<SpriteRenderer>().color);
        Assert.Contains("audio: play color change", Said());
        Assert.True(ob.colorChange == null);
    }

    [Fact]
    public void StarScoresAndBursts()
    {
        GameController gc = Game();
        // Find looks only among the direct children of the first obstacle.
        Transform star = gc.obstacles[0].obstacle.transform.Find("Star");
        BallTo(star.position);
        Assert.Equal("1", Text("ScoreText"));
        Assert.True(star == null);
        // The star leaves a particle burst, which has gone 31 frames later.
        Assert.NotNull(GameObject.FindObjectOfType(typeof(ParticleSystem)));
        Wait(31);
        Assert.Null(GameObject.FindObjectOfType(typeof(ParticleSystem)));
    }

    [Fact]
    public void WrongColourEndsTheRoundAndOpensTheScoreScreen()
    {
        GameController gc = Game();
        BallController ball = Find<BallController>();
        Transform ring = gc.obstacles[0].obstacle.transform.Find("Circle");
        // The state is set to Running directly instead of by a tap, which would also set the ball
        // jumping away from where BallTo puts it.
        gc.state = GameController.GameState.Running;
        Said();
        // Dot 11 lies in the quarter opposite the passable one.
        BallTo(ring.GetChild(10).position);
        Assert.Equal(GameController.GameState.Over, gc.state);
        Assert.Contains("audio: play game over", Said());
        Assert.False(ball.gameObject.activeSelf);
        Assert.True(gc.cover.activeSelf);
        Assert.Equal("Fadeout", gc.cover.GetComponent<Animator>().state);
        // The cast reads the duration of the first particle system found.
        Assert.Equal(1f, ((ParticleSystem)GameObject.FindObjectOfType(typeof(ParticleSystem))).main.duration);
        // The move to the score screen comes after more than 85 frames and within 95.
        Wait(85);
        Assert.Equal(1, Host.scene);
        Wait(10);
        Assert.Equal(2, Host.scene);
    }

    [Fact]
    public void ScoreScreenShowsScoreAndBestPausesMusicAndCountsAdsAndRating()
    {
        // The prefs folder is new for each test, so the best score starts empty and becomes this
        // game's 3.
        GameManager.instance.score = 3;
        Host.LoadScene(2);
        Host.Frame();
        Assert.Equal("SCORE", Text("ScoreNameText"));
        Assert.Equal("3", Text("ScoreText"));
        Assert.Equal("BEST SCORE", Text("BestNameText"));
        Assert.Equal("3", Text("BestText"));
        Assert.Equal(3, PlayerPrefs.GetInt(GameConsts.BEST_SCORE, 0));
        string said = Said();
        Assert.Contains("audio: pause music", said);
        Assert.Contains("NativeBridge: submit score 3 to " + GameConsts.LEADERBOARD, said);
        Assert.DoesNotContain("GDT: interstitial shown", said);

        // Nine more games, every other one without a score: the ad on the second and fourth that
        // scored, the rate prompt on the tenth game.
        for (int game = 2; game <= 10; game++)
        {
            // game % 2 gives 0 on even games and 1 on odd ones. The games that score are therefore
            // 1 (with its 3), 3, 5, 7 and 9, and the second and fourth of these are games 3 and 7.
            GameManager.instance.score = game % 2;
            Host.LoadScene(2);
            Host.Frame();
        }
        said = Said();
        Assert.Equal(2, Count(said, "GDT: interstitial shown"));
        Assert.Equal(1, Count(said, "NativeBridge: rate app"));
        // The audio listener is not left paused once the ads and the rate prompt have run.
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void ReplayGoesHomeAndResumesTheMusic()
    {
        // The home start-up runs before the score screen loads, so Replay has started music to
        // resume.
        Host.Frame();
        Host.LoadScene(2);
        Said();
        Click("ReplayButton");
        Assert.Contains("audio: play music", Said());
        // After 60 frames the home scene is open again, and its play button is active, since
        // Host.Click returns true only for an active button.
        Wait(60);
        Assert.Equal(0, Host.scene);
        Assert.True(Host.Click("PlayButton"));
    }

    [Fact]
    public void ComponentsRunByThemselves()
    {
        GameController gc = Game();
        // The orthographic size is half the camera height the game manager records: 12.8 / 2 =
        // 6.4.
        Assert.Equal(6.4f, Find<Camera>().orthographicSize, 3);
        Assert.Equal(12.8f, GameManager.instance.cameraHeight, 3);
        Assert.Contains(GUI.labels, label => label.EndsWith("fps)"));

        Transform ring = gc.obstacles[0].obstacle.transform.Find("Circle");
        // eulerAngles gives z in [0, 360), so adding 360 before the modulo keeps the difference
        // right across a wrap; for example, 355 turning to 4 gives 9.
        float turn = ring.rotation.eulerAngles.z;
        Wait(6);
        float turned = (ring.rotation.eulerAngles.z - turn + 360f) % 360f;
        // Six frames are 0.1 s, so a speed of 90 degrees a second should have turned the ring by 9
        // degrees.
        Assert.Equal(ring.GetComponent<Rotator>().rotationSpeed * 0.1f, turned, 2);

        Transform dots = Make(gc, 20).obstacle.transform.Find("Diamond");
        Host.Frame();
        // The position of the second dot is taken after one frame; seven frames later the first
        // dot must stand exactly where the second stood.
        Vector3 second = dots.GetChild(1).position;
        Wait(7);
        Assert.Equal(second, dots.GetChild(0).position);

        Transform row = Make(gc, 11).obstacle.transform.Find("StickArray1");
        float x = row.position.x;
        Wait(2);
        // The row slides at 1.2 units a second, so two frames move it 2 × 1.2 / 60 = 0.04.
        Assert.Equal(x + 2f * 1.2f / 60f, row.position.x, 3);

        CameraShake shake = Find<CameraShake>();
        Vector3 rest = shake.transform.position;
        shake.shake = 1f;
        shake.enabled = true;
        Host.Frame();
        // One frame with a shake of 1 moves the camera off its rest position; 15 frames later it
        // is back and the shake has switched itself off.
        Assert.NotEqual(rest, shake.transform.position);
        Wait(15);
        Assert.Equal(rest, shake.transform.position);
        Assert.False(shake.enabled);
    }
}
