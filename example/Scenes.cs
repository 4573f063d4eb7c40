// Stands in for the scenes that the Unity engine would load: builds each build index's objects in code,
// with the inspector's values and blank placeholder sprites.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of a build index when the engine loads it. Index 0 is the menu with the tries
/// counter, index 1 the rules page, any other index up to 7 a level, and a higher index builds
/// nothing. Small helpers make named objects at a position and scale and add bodies, colliders or
/// buttons. Blank makes sprites that carry only a name, so tests and the show command can tell
/// which one is set.
/// </summary>
public static class Scenes
{
    // the ButtonHandler method that each button's onClick calls, the same in every scene
    public static readonly Dictionary<string, string> clicks = new Dictionary<string, string>
    {
        { "Play", "StartGame" }, { "Rules", "ShowRules" }, { "Menu", "BackToMenu" },
        { "Next Level", "NextLevel" }, { "Restart", "Restart" },
    };

    public static void Build(int index)
    {
        if (index == 0)
        {
            Canvas("Play", "Rules");
            Make("tries_counter").AddComponent<TriesCounter>();
        }
        else if (index == 1)
        {
            var canvas = Canvas("Play", "Menu");
            canvas.AddComponent<CanvasGroup>();
            canvas.AddComponent<FadeForCG>();
        }
        else if (index <= 7) Level(index);
    }

    static void Level(int index)
    {
        // Everything that moves or is hit sits under level and game; the spawners, endBox, canvas
        // and health are roots of their own.
        var game = Make("game", Make("level"));
        // The paddle is a 1 × 0.25 body at y -3.8 with no sprite renderer; the ball starts 0.19
        // higher, at -3.61.
        var paddle = Body(Make("player", game, 0, -3.8f, 1, 0.25f), false);
        var player = paddle.AddComponent<player>();
        player.speed = 5;
        player.phone_lifespan = 5;
        var ball = Body(Make("ball", game, 0, -3.61f, 0.25f, 0.25f), true).AddComponent<ball>();
        ball.speedY = 5;
        ball.modifier = 1.1f;
        ball.normal_ball = Blank("normal_ball");
        ball.phone_ball = Blank("phone_ball");
        var blocks = Make("blocks", game);
        var questions = Make("question_blocks", blocks);
        var tasks = Make("task_blocks", blocks);
        // i from 1 to 3 gives x = i * 2 - 4 = -2, 0 and 2: question blocks on the row at y 2.5,
        // task blocks a row lower, and only task blocks get a BlockCracker.
        for (int i = 1; i <= 3; i++)
        {
            Block(Make("q" + i, questions, i * 2 - 4, 2.5f, 1.5f, 0.5f));
            Block(Make("t" + i, tasks, i * 2 - 4, 1.5f, 1.5f, 0.5f)).AddComponent<BlockCracker>().cracked_task = Blank("cracked_task");
        }
        // Only left, right and top borders are built; there is none below the paddle.
        var border = Make("border", game);
        Make("left", border, -6.2f, 0, 1, 12).AddComponent<Collider2D>();
        Make("right", border, 6.2f, 0, 1, 12).AddComponent<Collider2D>();
        Make("top", border, 0, 5.7f, 13, 1).AddComponent<Collider2D>();

        // The phone spawner and the trap are roots, not children of the level, and the phone one
        // starts at y -20, far below the field.
        var phone = Body(Make("phoneBuff", null, 0, -20, 0.3f, 0.3f), true).AddComponent<PhoneSpawner>();
        phone.mint = 3;
        phone.maxt = 6;
        var trap = Body(Make("trap", null, -6, 5, 1.5f, 0.5f), true).AddComponent<QuesSpawner>();
        trap.time = 10;
        trap.radius = 0.4f;
        trap.sprite = Blank("sprite");

        var box = Make("endBox");
        box.AddComponent<SpriteRenderer>();
        box.AddComponent<FadeForObject>();
        box.AddComponent<transition>();
        var canvas = Canvas();
        var congrats = Make("congrats", canvas);
        congrats.AddComponent<Text>();
        congrats.AddComponent<FadeForText>();
        var next = Button("Next Level", canvas);
        next.GetComponent<Image>().enabled = false;
        next.AddComponent<FadeForImage>();
        var restart = Make("RestartText", Button("Restart", canvas));
        restart.AddComponent<Text>().text = "Restart";
        restart.AddComponent<UIupkeep>();
        Button("Menu", canvas);

        if (index == 2)
        {
            var health = Make("health", null, 7, 4);
            health.AddComponent<SpriteRenderer>();
            var lives = health.AddComponent<LivesKeep>();
            lives.lives1 = Blank("lives1");
            lives.lives2 = Blank("lives2");
            lives.lives3 = Blank("lives3");
            lives.lives4 = Blank("lives4");
        }
    }

    /// <summary>
    /// width and height go into localScale; under parents of scale 1, as everything here is built,
    /// that is also the lossyScale that collider boxes use.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float width = 1, float height = 1)
    {
        var g = new GameObject(name);
        g.transform.parent = parent ? parent.transform : null;
        g.transform.position = new Vector2(x, y);
        g.transform.localScale = new Vector3(width, height, 1);
        return g;
    }

    static GameObject Body(GameObject g, bool drawn)
    {
        if (drawn) g.AddComponent<SpriteRenderer>();
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<Collider2D>();
        return g;
    }

    /// <summary>
    /// Blocks get a collider but no Rigidbody2D, so the engine never moves them.
    /// </summary>
    static GameObject Block(GameObject g)
    {
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Collider2D>();
        return g;
    }

    /// <summary>
    /// Named Canvas in every scene because clicks are sent to the object of that name, where its
    /// ButtonHandler receives them.
    /// </summary>
    static GameObject Canvas(params string[] buttons)
    {
        var canvas = Make("Canvas");
        canvas.AddComponent<ButtonHandler>();
        foreach (var name in buttons) Button(name, canvas);
        return canvas;
    }

    static GameObject Button(string name, GameObject canvas)
    {
        var g = Make(name, canvas);
        g.AddComponent<Image>();
        g.AddComponent<Button>();
        return g;
    }

    static Sprite Blank(string name) => new Sprite { name = name };
}
