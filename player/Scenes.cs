// The engine's part that the Unity editor would hold: the project's layers, its three scenes and
// its prefabs, built in code with blank placeholder sprites and the Inspector values they need.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static GameObject dispatcher, colorChange, starParticle, ballParticle;
    static GameObject[] obstacles;

    // A clean engine with the screen, layers, prefabs and scenes registered.
    public static void Register(int seed)
    {
        Host.Reset(seed);
        Screen.width = 720;
        Screen.height = 1280;
        Host.RegisterLayer("Collision", 8);
        Host.RegisterLayer("NoCollision", 9);
        Host.RegisterLayer("Shape", 10);
        Host.RegisterLayer("Ball", 11);

        dispatcher = Host.MakePrefab(() => {
            GameObject go = new GameObject("UnityMainThreadDispatcher");
            go.AddComponent<UnityMainThreadDispatcher>();
            return go;
        });
        colorChange = Host.MakePrefab(() => {
            GameObject go = Piece(null, "ColorChange", 0f, 0f, 0.5f, 0.5f, false);
            go.tag = "ColorChange";
            go.AddComponent<ColorChangeController>();
            return go;
        });
        starParticle = Host.MakePrefab(() => Particle("StarParticle", 0.5f));
        ballParticle = Host.MakePrefab(() => Particle("BallParticle", 1f));
        obstacles = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            int number = i + 1;
            obstacles[i] = Host.MakePrefab(() => Obstacle(number));
        }
        Host.RegisterResource("CrossPromotion", Host.MakePrefab(CrossPromotion));

        Host.RegisterScene(0, Home);
        Host.RegisterScene(1, Game);
        Host.RegisterScene(2, GameOver);
    }

    static void Home()
    {
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFit>();

        new GameObject("Loader").AddComponent<Loader>().UnityMainThreadDispatcherPrefab = dispatcher;

        GameObject sound = new GameObject("SoundManager");
        SoundManager sm = sound.AddComponent<SoundManager>();
        sm.efxSource = sound.AddComponent<AudioSource>();
        sm.musicSource = sound.AddComponent<AudioSource>();
        sm.musicSource.clip = new AudioClip { name = "music" };
        sm.tapSource = sound.AddComponent<AudioSource>();
        sm.buttonClip = new AudioClip { name = "button" };
        sm.colorChangeClip = new AudioClip { name = "color change" };
        sm.starClip = new AudioClip { name = "star" };
        sm.gameOverClip = new AudioClip { name = "game over" };
        sm.tapClip = new AudioClip { name = "tap" };

        HomeScript home = new GameObject("HomeScript").AddComponent<HomeScript>();
        Button play = new GameObject("PlayButton").AddComponent<Button>();
        play.AddClick(home, "OnPlayClicked", play);
        Buttons("SoundButton", "RateButton", "MoreButton", "RankButton");
    }

    static void Game()
    {
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFit>();
        GameController gc = cam.AddComponent<GameController>();
        cam.AddComponent<CameraShake>().shake = 0f;
        cam.AddComponent<FPSDisplay>();

        GameObject holder = new GameObject("ObstacleHolder");
        GameObject finger = Make("Finger", holder.transform, 0f, -4.5f);

        GameObject ball = Make("Ball", null, 0f, -4f);
        ball.tag = "Ball";
        ball.layer = 11;
        ball.AddComponent<SpriteRenderer>().sprite = Blank(0.4f, 0.4f);
        ball.AddComponent<CircleCollider2D>().radius = 0.15f;
        BallController bc = ball.AddComponent<BallController>();
        bc.rb = ball.AddComponent<Rigidbody2D>();
        bc.rb.gravityScale = 0f;
        bc.finger = finger;
        // One tap lifts the ball about two units: v * v / (2 * 9.81 * 1.8) = 2.
        bc.force = 8.4f;

        gc.scoreText = new GameObject("ScoreText").AddComponent<Text>();
        gc.cover = new GameObject("Cover");
        gc.cover.AddComponent<Image>();
        gc.cover.AddComponent<Animator>();
        gc.obstacleHolder = holder;
        gc.obstaclePrefabs = obstacles;
        gc.colorChangePrefabs = colorChange;
        gc.starParticle = starParticle;
        gc.ballParticle = ballParticle;
        gc.maxObstacleDistance = 5f;
        gc.minObstacleDistance = 3f;
        gc.obstacleDistanceStep = 0.2f;
    }

    static void GameOver()
    {
        GameOverScript script = new GameObject("GameOverScript").AddComponent<GameOverScript>();
        script.scoreNameText = new GameObject("ScoreNameText").AddComponent<Text>();
        script.scoreText = new GameObject("ScoreText").AddComponent<Text>();
        script.bestNameText = new GameObject("BestNameText").AddComponent<Text>();
        script.bestText = new GameObject("BestText").AddComponent<Text>();
        Button replay = new GameObject("ReplayButton").AddComponent<Button>();
        replay.AddClick(script, "OnReplayClicked", replay);
        Buttons("SoundButton", "RateButton", "MoreButton", "RankButton", "ShareButton");
    }

    static void Buttons(params string[] names)
    {
        foreach (string name in names)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<Button>().AddClick(go.AddComponent<ButtonScript>(), "ButtonClicked", null);
        }
    }

    static GameObject CrossPromotion()
    {
        GameObject root = new GameObject("CrossPromotion");
        CrossPromotionController controller = root.AddComponent<CrossPromotionController>();
        GameObject image = Make("PromotionImage", root.transform, 0f, 0f);
        controller.promotionImage = image.AddComponent<Image>();
        image.AddComponent<Button>().AddClick(controller, "OnImageClicked", null);
        Make("CloseButton", root.transform, 2f, 3f).AddComponent<Button>().AddClick(controller, "OnCloseButtonClicked", null);
        return root;
    }

    static GameObject Particle(string name, float duration)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<ParticleSystem>().main.duration = duration;
        return go;
    }

    static GameObject Make(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static Sprite Blank(float width, float height)
    {
        int w = (int)Math.Round(width * 100f), h = (int)Math.Round(height * 100f);
        return Sprite.Create(new Texture2D(w, h), new Rect(0f, 0f, w, h), new Vector2(0.5f, 0.5f));
    }

    // A coloured part with its sprite, a box or circle collider and a CollisionCheck.
    static GameObject Piece(Transform parent, string name, float x, float y, float w, float h, bool box)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<SpriteRenderer>().sprite = Blank(w, h);
        if (box)
            go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        else
            go.AddComponent<CircleCollider2D>().radius = w * 0.5f;
        go.AddComponent<CollisionCheck>();
        return go;
    }

    // A child tagged "Shape", turned by a Rotator or slid by a ShuffleHorizontal.
    static GameObject Shape(Transform parent, string name, float x, float y, float scale, bool rotates)
    {
        GameObject go = Make(name, parent, x, y);
        go.tag = "Shape";
        go.transform.localScale = new Vector3(scale, scale, 1f);
        if (rotates)
            go.AddComponent<Rotator>();
        else
            go.AddComponent<ShuffleHorizontal>();
        return go;
    }

    // Four quarter sprites, each as wide as the radius; Sprite1, the passable one, is the quarter
    // between the local top and right.
    static void Ring(Transform parent, string name, float x, float y, float scale, float radius)
    {
        Transform ring = Shape(parent, name, x, y, scale, true).transform;
        float h = radius * 0.5f;
        Make("Sprite1", ring, h, h).AddComponent<SpriteRenderer>().sprite = Blank(radius, radius);
        Make("Sprite2", ring, h, -h).AddComponent<SpriteRenderer>().sprite = Blank(radius, radius);
        Make("Sprite3", ring, -h, -h).AddComponent<SpriteRenderer>().sprite = Blank(radius, radius);
        Make("Sprite4", ring, -h, h).AddComponent<SpriteRenderer>().sprite = Blank(radius, radius);
    }

    // Twenty dots clockwise from the local top; the first five lie between the top and the right.
    static void DotRing(Transform parent, string name, float radius)
    {
        Transform ring = Shape(parent, name, 0f, 0f, 1f, true).transform;
        for (int k = 0; k < 20; k++)
        {
            double a = (81 - 18 * k) * Math.PI / 180;
            Piece(ring, "Dot" + (k + 1), radius * (float)Math.Cos(a), radius * (float)Math.Sin(a), 0.3f, 0.3f, false);
        }
    }

    // Sticks joining the corners in turn, Stick1 from the first corner to the second.
    static void Sticks(Transform parent, string name, params Vector2[] corners)
    {
        Transform shape = Shape(parent, name, 0f, 0f, 1f, true).transform;
        for (int i = 0; i < corners.Length; i++)
            Stick(shape, "Stick" + (i + 1), corners[i], corners[(i + 1) % corners.Length]);
    }

    static void Stick(Transform parent, string name, Vector2 from, Vector2 to)
    {
        Vector2 mid = (from + to) * 0.5f, d = to - from;
        GameObject stick = Piece(parent, name, mid.x, mid.y, 0.2f, d.magnitude, true);
        stick.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg - 90f);
    }

    static void Cross(Transform parent, string name, float x, float scale, float length)
    {
        Transform shape = Shape(parent, name, x, 0f, scale, true).transform;
        Vector2 o = Vector2.zero;
        Stick(shape, "Stick1", o, new Vector2(0f, length));
        Stick(shape, "Stick2", o, new Vector2(length, 0f));
        Stick(shape, "Stick3", o, new Vector2(0f, -length));
        Stick(shape, "Stick4", o, new Vector2(-length, 0f));
    }

    static Vector2[] Square(float side)
    {
        float h = side * 0.5f;
        return new[] { new Vector2(h, h), new Vector2(h, -h), new Vector2(-h, -h), new Vector2(-h, h) };
    }

    static Vector2[] Diamond(float side)
    {
        float h = side * Mathf.Sin(Mathf.PI / 3f);
        return new[] { new Vector2(0f, h), new Vector2(side * 0.5f, 0f), new Vector2(0f, -h), new Vector2(side * -0.5f, 0f) };
    }

    static Vector2[] Triangle(float side)
    {
        float r = side / (float)Math.Sqrt(3);
        return new[] { new Vector2(0f, r), new Vector2(r * 0.866f, r * -0.5f), new Vector2(r * -0.866f, r * -0.5f) };
    }

    // Four sticks side by side, sliding.
    static void StickArray(Transform parent, string name, float x)
    {
        Transform shape = Shape(parent, name, x, 0f, 1f, false).transform;
        for (int i = 0; i < 4; i++)
            Piece(shape, "Stick" + (i + 1), -1.35f + 0.9f * i, 0f, 0.9f, 0.9f, true);
    }

    // A sliding row of two banners of four parts each, together twice the screen's width.
    static void BannerRow(Transform parent, string name, float y)
    {
        Transform row = Shape(parent, name, 0f, y, 1f, false).transform;
        for (int b = 0; b < 2; b++)
        {
            Transform banner = Make("Banner" + (b + 1), row, b == 0 ? -3.6f : 3.6f, 0f).transform;
            banner.gameObject.tag = "Shape";
            for (int i = 0; i < 4; i++)
                Piece(banner, "Sprite" + (i + 1), -2.7f + 1.8f * i, 0f, 1.8f, 0.4f, true);
        }
    }

    // 44 dots round a diamond: Dot11 at the right corner, Dot22 at the bottom, Dot33 at the left
    // and Dot44 at the top, so that each colour band of 11 runs along one side.
    static void DotDiamond(Transform parent)
    {
        GameObject shape = Make("Diamond", parent, 0f, 0f);
        shape.tag = "Shape";
        shape.AddComponent<DotRotator>();
        Vector2[] corners = { new Vector2(0f, 3f), new Vector2(1.8f, 0f), new Vector2(0f, -3f), new Vector2(-1.8f, 0f) };
        for (int k = 1; k <= 44; k++)
        {
            int side = (k - 1) / 11;
            Vector2 from = corners[side], to = corners[(side + 1) % 4];
            Vector2 p = from + (to - from) * ((k - 11 * side) / 11f);
            Piece(shape.transform, "Dot" + k, p.x, p.y, 0.3f, 0.3f, false);
        }
    }

    // Each obstacle holds the children that its class looks up, and a Star where the ball crosses.
    static GameObject Obstacle(int number)
    {
        GameObject root = new GameObject("Obstacle" + number);
        Transform t = root.transform;
        float starY = 0f;
        switch (number)
        {
            case 1: Ring(t, "Circle", 0f, 0f, 1f, 1.5f); break;
            case 2:
            case 8:
                Ring(t, "Circle1", -0.75f, 0f, 0.5f, 1.5f);
                Ring(t, "Circle2", 0.75f, 0f, 0.5f, 1.5f);
                break;
            case 3: Sticks(t, "Square", Square(2f)); break;
            case 4: Sticks(t, "Diamond", Diamond(2f)); break;
            case 5: Sticks(t, "Triangle", Triangle(2.4f)); break;
            case 6: Cross(t, "Cross", -1.1f, 1f, 1.5f); break;
            case 7:
                Cross(t, "Cross1", -0.75f, 0.5f, 1.5f);
                Cross(t, "Cross2", 0.75f, 0.5f, 1.5f);
                break;
            case 9: DotRing(t, "Circle", 1.4f); break;
            case 10:
                DotRing(t, "Circle1", 1.5f);
                DotRing(t, "Circle2", 1f);
                break;
            case 11:
                StickArray(t, "StickArray1", -1.8f);
                StickArray(t, "StickArray2", 1.8f);
                starY = 1f;
                break;
            case 12:
                BannerRow(t, "RootBanner1", -1.2f);
                BannerRow(t, "RootBanner2", 0f);
                BannerRow(t, "RootBanner3", 1.2f);
                starY = 0.6f;
                break;
            case 13:
                for (int i = 0; i < 4; i++)
                    Ring(t, "Circle" + (i + 1), 0f, -3f + 2f * i, 1f, 1f);
                starY = 1f;
                break;
            case 14:
                Ring(t, "Circle", 0f, 0f, 1f, 2f);
                Cross(t, "Cross", -0.9f, 1f, 1f);
                break;
            case 15:
                Ring(t, "Circle1", 0f, 0f, 1f, 2f);
                Ring(t, "Circle2", 0f, 0f, 1f, 1.6f);
                Ring(t, "Circle3", 0f, 0f, 1f, 1.2f);
                break;
            case 16:
                DotRing(t, "Circle1", 2f);
                DotRing(t, "Circle2", 1.6f);
                DotRing(t, "Circle3", 1.2f);
                break;
            case 17:
                Ring(t, "Circle", 0f, 0f, 1f, 0.7f);
                Sticks(t, "Diamond", Diamond(2f));
                break;
            case 18:
            case 19:
                Ring(t, "Circle", 0f, 0f, 1f, 1.6f);
                Sticks(t, "Triangle", Triangle(1.6f));
                break;
            case 20: DotDiamond(t); break;
        }
        GameObject star = Make("Star", t, 0f, starY);
        star.tag = "Star";
        star.AddComponent<CircleCollider2D>().radius = 0.25f;
        star.AddComponent<StarController>();
        return root;
    }
}
