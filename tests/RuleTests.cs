/*
 * Checks the game's rules piece by piece instead of through play. These cover shuffling, how
 * obstacles give their parts colours and collision layers, where each shape counts a hit, and when
 * obstacles show up and leave. They also cover the gap between obstacles, the event trigger's
 * counting, the music setting, the best score and translation. Most tests build obstacles with
 * Make from the prefabs of a freshly loaded game scene and place the ball by hand. They then call
 * CheckCollision directly or run frames so that triggers fire. Passable walks a part tree to
 * collect the pieces the ball may cross.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the play tests rest on.
public class RuleTests : GameTest
{
    /// <summary>
    /// Layer numbers as read back from game objects: 9 on the parts the ball may pass and 10 on
    /// solid parts, as the colour setup checks assert.
    /// </summary>
    const int NoCollision = 9, Shape = 10;

    /// <summary>
    /// Subclasses ShapeBase only to reach its two shuffles from a test.
    /// </summary>
    class Shuffler : ShapeBase
    {
        public int[] Shuffle(int[] a) { return ShuffleArray(a); }
        public int[] Shuffle(int[] a, int except) { return ShuffleArrayWithException(a, except); }
    }

    [Fact]
    public void ShufflesPermuteAndKeepTheExceptedSlot()
    {
        Shuffler s = new Shuffler();
        HashSet<string> orders = new HashSet<string>();
        // There are 4! = 24 orders of four values, and with one slot fixed there are 3! = 6 for
        // each of the three excepted slots tried. The keys are prefixed with the slot so that the
        // sets stay apart, which gives 24 + 18 = 42 keys. 200 runs make it unlikely that any order
        // goes unseen.
        for (int run = 0; run < 200; run++)
        {
            int[] a = s.Shuffle(new[] { 0, 1, 2, 3 });
            Assert.Equal(new[] { 0, 1, 2, 3 }, a.OrderBy(v => v));
            orders.Add(string.Join("", a));
            foreach (int except in new[] { 0, 2, 3 })
            {
                int[] b = s.Shuffle(new[] { 0, 1, 2, 3 }, except);
                Assert.Equal(except, b[except]);
                Assert.Equal(new[] { 0, 1, 2, 3 }, b.OrderBy(v => v));
                orders.Add(except + ":" + string.Join("", b));
            }
        }
        Assert.Equal(24 + 3 * 6, orders.Count);
    }

    static Color ColourOf(Transform t) { return t.GetComponent<SpriteRenderer>().color; }

    // The parts that the ball may pass: those on NoCollision, and the first five dots of a ring.
    static List<Transform> Passable(Transform t)
    {
        List<Transform> found = new List<Transform>();
        // The search recurses into every child. A parent with exactly 20 children counts as a
        // ring, and when its child Dot1 is reached, the ring's first five children are added.
        foreach (Transform child in t)
        {
            if (child.gameObject.layer == NoCollision)
                found.Add(child);
            if (child.name == "Dot1" && t.childCount == 20)
                for (int i = 0; i < 5; i++)
                    found.Add(t.GetChild(i));
            found.AddRange(Passable(child));
        }
        return found;
    }

    [Fact]
    public void SetupColorPutsThePassablePartOnNoCollisionAndKeepsItsColour()
    {
        GameController gc = Game();
        ObstacleBase square = Make(gc, 3);
        Transform sticks = square.obstacle.transform.Find("Square");
        int passable = square.colorChange.GetComponent<ColorChangeController>().GetColorIndex();
        // Only the first stick of the square lies on NoCollision and wears the passable colour;
        // the other three are solid, and the four sticks show four different colours.
        Assert.Equal(NoCollision, sticks.GetChild(0).gameObject.layer);
        Assert.Equal(GameConsts.COLORS[passable], ColourOf(sticks.GetChild(0)));
        for (int i = 1; i < 4; i++)
            Assert.Equal(Shape, sticks.GetChild(i).gameObject.layer);
        Assert.Equal(4, Enumerable.Range(0, 4).Select(i => ColourOf(sticks.GetChild(i))).Distinct().Count());

        Transform ring = Make(gc, 9).obstacle.transform.Find("Circle");
        for (int band = 0; band < 4; band++)
            Assert.Single(Enumerable.Range(band * 5, 5).Select(i => ColourOf(ring.GetChild(i))).Distinct());

        Transform dots = Make(gc, 20).obstacle.transform.Find("Diamond");
        for (int i = 0; i < 44; i++)
        {
            // The diamond's 44 dots form four runs of 11, and only the first run is passable. i /
            // 11 * 11 is the first dot of i's run, so dot 25 must match dot 22.
            Assert.Equal(i < 11 ? NoCollision : Shape, dots.GetChild(i).gameObject.layer);
            Assert.Equal(ColourOf(dots.GetChild(i / 11 * 11)), ColourOf(dots.GetChild(i)));
        }
    }

    [Fact]
    public void CircleHitsOnlyOnTheRingOutsideThePassableQuarter()
    {
        GameController gc = Game();
        BallController ball = Find<BallController>();
        Obstacle1 ob = (Obstacle1)Make(gc, 1);
        ob.SetParameters(1f, 0f);
        Transform ring = ob.obstacle.transform.Find("Circle");
        // Turning the ring by 30 degrees keeps its quarters off the axes. hitAt places the ball
        // through TransformPoint, so its angles and radii are measured in the ring's own frame:
        // 1.3 lies on the band, 0.5 in the hole and 1.7 outside.
        ring.rotation = Quaternion.Euler(0f, 0f, 30f);
        Func<float, float, bool> hitAt = (degrees, radius) => {
            double a = degrees * Math.PI / 180;
            ball.transform.position = ring.TransformPoint(new Vector3(radius * (float)Math.Cos(a), radius * (float)Math.Sin(a), 0f));
            return ob.CheckCollision(ball);
        };
        Assert.False(hitAt(200f, 1.7f));    // outside the ring
        Assert.False(hitAt(200f, 0.5f));    // in its hole
        Assert.False(hitAt(45f, 1.3f));     // in the passable quarter
        Assert.True(hitAt(135f, 1.3f));     // in the quarter left of it
        Assert.True(hitAt(300f, 1.3f));     // in the quarter below it
        Assert.True(hitAt(90f, 1.3f));      // across the edge at the top
        Assert.True(hitAt(0f, 1.3f));       // across the edge at the right
    }

    [Fact]
    public void StickShapesHitOnlyOffThePassableStick()
    {
        GameController gc = Game();
        BallController ball = Find<BallController>();
        // In obstacles 6 and 3 the first child holds the sticks. Stick1 is the passable one and
        // Stick3 is solid.
        foreach (int number in new[] { 6, 3 })
        {
            ObstacleBase ob = Make(gc, number);
            Transform shape = ob.obstacle.transform.GetChild(0);
            BallTo(shape.Find("Stick1").position);
            Assert.False(ob.CheckCollision(ball));
            BallTo(shape.Find("Stick3").position);
            Assert.True(ob.CheckCollision(ball));
            // Each tried obstacle is hidden before the next one is made.
            ob.obstacle.SetActive(false);
        }
    }

    [Fact]
    public void DotDiamondIgnoresABallOutsideItsHeight()
    {
        GameController gc = Game();
        BallController ball = Find<BallController>();
        ObstacleBase ob = Make(gc, 20);
        ob.obstacle.transform.position = new Vector3(0f, -1.28f, 0f);
        // The ball still rests far below the diamond, so there is no hit.
        Assert.False(ob.CheckCollision(ball));
        // Dot 22 is in the third run of 11, a solid one, so the ball hits it.
        BallTo(ob.obstacle.transform.Find("Diamond").GetChild(21).position);
        Assert.True(ob.CheckCollision(ball));
        // A ball just 0.1 above the diamond's top edge is outside its height and counts no hit.
        ball.transform.position = ob.obstacle.transform.position + new Vector3(0f, ob.GetHeight() * 0.5f + 0.1f, 0f);
        Assert.False(ob.CheckCollision(ball));
    }

    [Fact]
    public void EveryObstacleIsMadeWithItsChangerHoldingThePassableColour()
    {
        GameController gc = Game();
        for (int number = 1; number <= 20; number++)
        {
            ObstacleBase ob = Make(gc, number);
            Assert.True(ob.GetHeight() > 0f, "Obstacle" + number);
            Color passable = GameConsts.COLORS[ob.colorChange.GetComponent<ColorChangeController>().GetColorIndex()];
            List<Transform> parts = Passable(ob.obstacle.transform);
            Assert.NotEmpty(parts);
            Assert.All(parts, part => Assert.Equal(passable, ColourOf(part)));
            // The changer sits below the obstacle's bottom edge, which is its centre minus half
            // its height.
            Assert.True(ob.colorChange.transform.position.y < ob.obstacle.transform.position.y - ob.GetHeight() * 0.5f);
        }
        // There is no kind named Obstacle21, so CreateObstacle gives null.
        Assert.Null(ObstacleBase.CreateObstacle("Obstacle21", new GameObject(), new GameObject()));
    }

    [Fact]
    public void SlidingRowsMirrorOrShareTheirPassableColumn()
    {
        GameController gc = Game();
        // Colours and columns are random, so the rules are checked over ten builds.
        for (int run = 0; run < 10; run++)
        {
            Transform sticks = Make(gc, 11).obstacle.transform;
            Transform row1 = sticks.Find("StickArray1"), row2 = sticks.Find("StickArray2");
            int column = Enumerable.Range(0, 4).Single(i => row1.GetChild(i).gameObject.layer == NoCollision);
            // The second row mirrors the first, so if column 1 passes in row 1, child 2 passes in
            // row 2, in the same colour.
            Assert.Equal(NoCollision, row2.GetChild(3 - column).gameObject.layer);
            Assert.Equal(ColourOf(row1.GetChild(column)), ColourOf(row2.GetChild(3 - column)));

            Transform banners = Make(gc, 12).obstacle.transform;
            List<Transform> passable = Passable(banners);
            // The banners obstacle has six passable parts, all of one colour.
            Assert.Equal(6, passable.Count);
            Assert.Single(passable.Select(ColourOf).Distinct());
        }
    }

    [Fact]
    public void ObstaclesShowUpAtTheTopAndDisappearBelowTheBottom()
    {
        GameController gc = Game();
        ObstacleBase ob = Make(gc, 3);
        float changerBelow = ob.obstacle.transform.position.y - ob.colorChange.transform.position.y;
        float changerHalf = ob.colorChange.GetComponent<ColorChangeController>().GetHeight() * 0.5f;
        // Half the camera height, 6.4, is the screen's top edge. The obstacle shows up once its
        // changer's top edge is below it, that is, once the obstacle is lower than 6.4 +
        // changerBelow + changerHalf; 0.01 either side tests both sides.
        ob.obstacle.transform.position = new Vector3(0f, 6.4f + changerBelow + changerHalf + 0.01f, 0f);
        Assert.False(ob.willObstacleShowup());
        ob.obstacle.transform.position = new Vector3(0f, 6.4f + changerBelow + changerHalf - 0.01f, 0f);
        Assert.True(ob.willObstacleShowup());
        Assert.False(ob.willObstacleDisappear());
        // The obstacle disappears once its top edge, y + height / 2, is below the bottom edge at
        // -6.4.
        ob.obstacle.transform.position = new Vector3(0f, -6.4f - ob.GetHeight() * 0.5f + 0.01f, 0f);
        Assert.False(ob.willObstacleDisappear());
        ob.obstacle.transform.position = new Vector3(0f, -6.4f - ob.GetHeight() * 0.5f - 0.01f, 0f);
        Assert.True(ob.willObstacleDisappear());
    }

    [Fact]
    public void TheGapBetweenObstaclesStopsAtItsFloor()
    {
        GameController gc = Game();
        BallController ball = Find<BallController>();
        for (int i = 0; i < 12; i++)
        {
            // Each star is put on the ball and scores one point over two frames, which makes 12
            // after the loop.
            GameObject star = new GameObject("Star") { tag = "Star" };
            star.AddComponent<CircleCollider2D>();
            star.transform.position = ball.transform.position;
            Wait(2);
        }
        Assert.Equal("12", Text("ScoreText"));
        while (gc.obstacles.Count < 3)
        {
            // Lifting the ball past the height it may reach scrolls the world until a third
            // obstacle has been made.
            ball.transform.position = new Vector3(0f, ball.GetMaxHeight() + 1f, 0f);
            Host.Frame();
        }
        ObstacleBase below = gc.obstacles[1], above = gc.obstacles[2];
        // The gap is the distance between facing edges: the bottom of the upper obstacle minus the
        // top of the lower one. At a score of 12 it has come down to its floor of 3.
        float gap = above.obstacle.transform.position.y - below.obstacle.transform.position.y - below.GetHeight() * 0.5f - above.GetHeight() * 0.5f;
        Assert.Equal(3f, gap, 3);
    }

    [Fact]
    public void EventTriggerRunsFromStartEveryIntervalOnceWithoutRepeatAndKeepsASavedCount()
    {
        EventTrigger trigger = EventTrigger.instance;
        List<int> ran = new List<int>();
        int n = 0;
        // The closure records n, the count of occurrences at which the action ran. Starting after
        // 2 and repeating every 3, it runs at 5, 8 and 11.
        trigger.SetTriggerCondition("every3after2", 2, 3, true, false, () => ran.Add(n));
        for (n = 1; n <= 11; n++)
            trigger.EventOccurs("every3after2");
        Assert.Equal(new[] { 5, 8, 11 }, ran);

        ran.Clear();
        // Without repeat, the action runs only the first time the interval is met, at 2.
        trigger.SetTriggerCondition("once", 0, 2, false, false, () => ran.Add(n));
        for (n = 1; n <= 6; n++)
            trigger.EventOccurs("once");
        Assert.Equal(new[] { 2 }, ran);

        // A count saved by an earlier launch goes on.
        ran.Clear();
        PlayerPrefs.SetInt("saved", 2);
        // Counting goes on from the saved 2, so occurrences 3 to 6 run at 3 and 6 and leave 6
        // saved.
        trigger.SetTriggerCondition("saved", 0, 3, true, true, () => ran.Add(n));
        for (n = 3; n <= 6; n++)
            trigger.EventOccurs("saved");
        Assert.Equal(new[] { 3, 6 }, ran);
        Assert.Equal(6, PlayerPrefs.GetInt("saved", 0));
    }

    [Fact]
    public void EnableMusicSavesTheSettingAndDoesNothingWhenUnchanged()
    {
        Host.Frame();
        Said();
        // Music starts on, so enabling it changes nothing: nothing is printed and the default of
        // -1 shows that the setting was never written.
        SoundManager.instance.EnableMusic(true);
        Assert.Equal("", Said());
        Assert.Equal(-1, PlayerPrefs.GetInt(GameConsts.MUSIC_SETTING, -1));
        SoundManager.instance.EnableMusic(false);
        Assert.Equal("audio: pause music", Said().Trim());
        Assert.Equal(0, PlayerPrefs.GetInt(GameConsts.MUSIC_SETTING, -1));
        // With the music turned off, pausing and resuming print nothing.
        SoundManager.instance.PauseBGM();
        SoundManager.instance.ResumeBGM();
        Assert.Equal("", Said());
    }

    [Fact]
    public void BestScoreKeepsTheHigherOne()
    {
        // A saved best of 5 is kept over a score of 2; a score of 6 then replaces it, both on
        // screen and in the saved value.
        PlayerPrefs.SetInt(GameConsts.BEST_SCORE, 5);
        GameManager.instance.score = 2;
        Host.LoadScene(2);
        Host.Frame();
        Assert.Equal("5", Text("BestText"));
        Assert.Equal(5, PlayerPrefs.GetInt(GameConsts.BEST_SCORE, 0));
        GameManager.instance.score = 6;
        Host.LoadScene(2);
        Host.Frame();
        Assert.Equal("6", Text("BestText"));
        Assert.Equal(6, PlayerPrefs.GetInt(GameConsts.BEST_SCORE, 0));
    }

    [Fact]
    public void LangTranslatesWhatItsTableHoldsAndFallsBackToTheText()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            // Under zh-CN, text held in the table is translated and text not held in it comes back
            // unchanged; fr-FR has no translations here, so the text comes back as given.
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            Assert.Equal("最高分", Lang.instance.q("BEST SCORE"));
            Assert.Equal("Play with me", Lang.instance.q("Play with me"));
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Assert.Equal("BEST SCORE", Lang.instance.q("BEST SCORE"));
        }
        finally
        {
            // The culture is put back even if an assertion fails, so later tests run under the
            // culture they started with.
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
