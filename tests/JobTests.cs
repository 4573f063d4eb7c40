using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/DESIGN.md, then the branches they rest on, through the example's scenes.
public class JobTests
{
    const float frame = 0.02f;

    // each test starts at the menu, with nothing kept from the one before
    public JobTests()
    {
        Engine.BuildScene = Scenes.Build;
        Input.held.Clear();
        foreach (var name in new[] { "health", "tries_counter" })
            for (GameObject g; (g = GameObject.Find(name)) != null; Engine.Step(0)) UnityEngine.Object.Destroy(g);
        Load(0);
    }

    static void Run(float seconds)
    {
        // Rounds seconds to whole frames, so Run(0.2f) steps 10 frames and Run(10.1f) 505.
        for (int n = (int)Math.Round(seconds / frame); n > 0; n--) Engine.Step(frame);
    }

    static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        // The first frame ends with the new scene built; the second runs its Awake, Start and
        // first Update.
        Run(2 * frame);
    }

    /// <summary>
    /// Throws when no object has that name, which is why absence is checked with GameObject.Find
    /// directly.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static int Lives => Get<LivesKeep>("health").lives;
    static Vector2 Velocity => Get<Rigidbody2D>("ball").velocity;
    static string Card => Get<Text>("congrats").text;

    static void Click(string button)
    {
        // Unlike the host's click command, this checks neither that the button exists nor that it
        // is interactable.
        GameObject.Find("Canvas").SendMessage(Scenes.clicks[button]);
        Run(2 * frame);
    }

    static void Hold(KeyCode key, float seconds)
    {
        Input.held.Add(key);
        Run(seconds);
        Input.held.Clear();
    }

    static void Hit(string a, string b)
    {
        GameObject x = GameObject.Find(a), y = GameObject.Find(b);
        x.SendMessage("OnCollisionEnter2D", new Collision2D(y));
        y.SendMessage("OnCollisionEnter2D", new Collision2D(x));
        Run(frame);
    }

    // a few frames more, so that a sideways speed of 0 has been drawn again
    static void Serve()
    {
        Hold(KeyCode.Space, frame);
        Run(0.2f);
    }

    static void LoseLife()
    {
        Serve();
        // Puts the ball at y -6, below the paddle where no border stands, then gives the game two
        // frames to react.
        GameObject.Find("ball").transform.position = new Vector2(0, -6);
        Run(2 * frame);
    }

    static void BreakAll()
    {
        // Task blocks appear twice because each needs two hits: 3 question hits and 6 task hits
        // clear all six blocks.
        foreach (var block in new[] { "q1", "q2", "q3", "t1", "t1", "t2", "t2", "t3", "t3" }) Hit("ball", block);
        Run(frame);
    }

    // the end box, the remark and Next Level
    static readonly Func<float>[] alphas =
    {
        () => Get<SpriteRenderer>("endBox").material.color.a,
        () => Get<Text>("congrats").material.color.a,
        () => Get<Image>("Next Level").color.a,
    };

    /// <summary>
    /// Reads the remark lists straight from a non-public field of the endBox's transition, looked
    /// up by name.
    /// </summary>
    static string[] Remarks(string list) =>
        (string[])typeof(transition).GetField(list, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get<transition>("endBox"));

    [Fact]
    public void Menu_buttons_open_their_scenes()
    {
        Click("Rules");
        Assert.Equal(1, Scene);
        Click("Menu");
        Assert.Equal(0, Scene);
        Click("Play");
        Assert.Equal(2, Scene);
        Click("Next Level");
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void Paddle_moves_at_its_speed_and_stops_once_the_level_ends()
    {
        Click("Play");
        Hold(KeyCode.RightArrow, 1);
        // Speed 5 held for 1 s, 50 frames, moves the paddle about 5 units right of 0.
        Assert.InRange(Get<Transform>("player").position.x, 4.8f, 5.1f);
        Input.held.Add(KeyCode.LeftArrow);
        BreakAll();
        Run(frame);
        float x = Get<Transform>("player").position.x;
        Run(0.5f);
        Assert.Equal(x, Get<Transform>("player").position.x);
    }

    [Fact]
    public void Ball_rests_on_the_paddle_until_space_serves_it_once()
    {
        Click("Play");
        Hold(KeyCode.LeftArrow, 0.4f);
        Vector3 ball = Get<Transform>("ball").position;
        Assert.Equal(Get<Transform>("player").position.x, ball.x);
        Assert.Equal(-3.61f, ball.y);
        Serve();
        Vector2 served = Velocity;
        // The sideways speed is one of the whole numbers from -3 to 2 except 0, and the upward
        // speed is 5.
        Assert.Contains(served.x, new float[] { -3, -2, -1, 1, 2 });
        Assert.Equal(5, served.y);
        Hold(KeyCode.Space, 0.1f);
        Assert.Equal(served, Velocity);
        Get<Rigidbody2D>("ball").velocity = new Vector2(0.5f, 5);
        Run(0.2f);
        Assert.Contains(Velocity.x, new float[] { -3, -2, -1, 1, 2 });
    }

    [Fact]
    public void Paddle_speeds_the_ball_up_and_a_border_slows_it_back()
    {
        Click("Play");
        Serve();
        Vector2 served = Velocity;
        Hit("ball", "player");
        // Worked: 5 × 1.1 = 5.5 upward after the paddle hit, and the left border brings both parts
        // back to the served values; each check compares to 4 decimal places.
        Assert.Equal(served.x * 1.1f, Velocity.x, 4);
        Assert.Equal(5.5f, Velocity.y, 4);
        Hit("ball", "left");
        Assert.Equal(served.x, Velocity.x, 4);
        Assert.Equal(5, Velocity.y, 4);
    }

    [Fact]
    public void Question_block_breaks_at_one_hit_and_task_block_at_two()
    {
        Click("Play");
        Hit("ball", "q1");
        Assert.Null(GameObject.Find("q1"));
        Hit("ball", "t1");
        Assert.Equal("cracked_task", Get<SpriteRenderer>("t1").sprite.name);
        Hit("ball", "t1");
        Run(frame);
        Assert.Null(GameObject.Find("t1"));
        // Six blocks less the two broken, q1 and t1, leave a count of 4.
        Assert.Equal(4, Get<ball>("ball").count);
    }

    [Fact]
    public void A_fallen_ball_costs_a_life_that_the_next_level_keeps()
    {
        Click("Play");
        Assert.Equal("lives1", Get<SpriteRenderer>("health").sprite.name);
        var sprites = new[] { "lives2", "lives3", "lives4" };
        for (int i = 0; i < 3; i++)
        {
            LoseLife();
            // Lives start at 4, so after i + 1 falls 3 - i remain, and the sprite steps from
            // lives1 to lives4.
            Assert.Equal(3 - i, Lives);
            Assert.Equal(sprites[i], Get<SpriteRenderer>("health").sprite.name);
        }
        Assert.Equal(-3.61f, Get<Transform>("ball").position.y);
        Click("Next Level");
        // Level 3 builds no health object of its own, so this 1 is the one carried over from level
        // 2.
        Assert.Equal(1, Lives);
    }

    [Fact]
    public void Caught_phone_breaks_a_task_block_at_one_hit_for_its_lifespan()
    {
        Click("Play");
        Hold(KeyCode.Space, frame);
        float waited = 0;
        // Polls frame by frame for the first copy, giving up after 7 s; waited then holds the time
        // it took, checked against about 3 to 5 s.
        for (; !GameObject.Find("phoneBuff(Clone)") && waited < 7; waited += frame) Run(frame);
        Assert.InRange(waited, 3 - frame, 5 + 2 * frame);
        Vector3 phone = Get<Transform>("phoneBuff(Clone)").position;
        Assert.Equal(-3.79f, phone.y);
        Assert.InRange(Math.Abs(phone.x), 2.5f, 4.3f);
        // the copy schedules no power-up of its own, even with the ball in the lower half
        GameObject.Find("ball").transform.position = new Vector2(0, -2);
        Run(6);
        // A copy of the copy would carry this name, since Instantiate appends (Clone) to its
        // source's name.
        Assert.Null(GameObject.Find("phoneBuff(Clone)(Clone)"));
        Hit("player", "phoneBuff(Clone)");
        Assert.Equal("phone_ball", Get<SpriteRenderer>("ball").sprite.name);
        Hit("ball", "t1");
        Assert.Null(GameObject.Find("t1"));
        Run(5);
        Assert.False(Get<player>("player").phone_active);
        Assert.True(Get<PhoneSpawner>("phoneBuff").last_despawned);
    }

    [Fact]
    public void Trap_block_appears_in_a_free_cell_and_counts()
    {
        Click("Play");
        Run(10.1f);
        // Six blocks plus one trap block after the first 10 s interval make 7.
        Assert.Equal(7, Get<ball>("ball").count);
        var trap = Get<Transform>("trap(Clone)");
        Assert.Equal("question_blocks", trap.parent.name);
        // the first collider near its cell is the trap itself: no other was there before it
        Assert.Same(trap.GetComponent<Collider2D>(), Physics2D.OverlapCircle(new Vector2(trap.position.x, trap.position.y), 0.4f));
        // the copy spawns no blocks of its own: one more in the next interval, not two
        Run(10);
        Assert.Equal(8, Get<ball>("ball").count);
    }

    [Fact]
    public void Trap_block_goes_to_the_corner_when_no_cell_is_free()
    {
        Click("Play");
        var wall = new GameObject("wall");
        wall.AddComponent<Collider2D>();
        // The wall's box spans -10 to 10 on both axes, so every point of the field lies inside it;
        // the copy stays at (-6, 5), the trap template's own position.
        wall.transform.localScale = new Vector3(20, 20, 1);
        Run(10.1f);
        Vector3 trap = Get<Transform>("trap(Clone)").position;
        Assert.Equal((-6f, 5f), (trap.x, trap.y));
    }

    [Fact]
    public void Last_life_lost_ends_the_level_with_a_death_remark()
    {
        Click("Play");
        for (int i = 0; i < 4; i++) LoseLife();
        Assert.Contains(Card, Remarks("deaths"));
        Assert.False(Get<Button>("Next Level").interactable);
        Assert.Null(GameObject.Find("ball"));
        // fading in, the box and the remark shown at 0.5 s, and all there a second later
        Run(0.3f);
        Assert.All(alphas, alpha => Assert.InRange(alpha(), 0.1f, 0.5f));
        var shown = new float[2];
        for (int n = 0; n < 15; n++)
        {
            Run(frame);
            // Keeps the highest box and remark alpha seen from 0.3 s to 0.6 s, the 15 frames
            // around the 0.5 s moment when both are shown fully.
            shown = new[] { Math.Max(shown[0], alphas[0]()), Math.Max(shown[1], alphas[1]()) };
        }
        Assert.Equal(new float[] { 1, 1 }, shown);
        Run(0.9f);
        Assert.All(alphas, alpha => Assert.InRange(alpha(), 0.9f, 1));
        Assert.True(Get<Image>("Next Level").enabled);
    }

    [Fact]
    public void Cleared_level_gives_a_pass_remark_and_keeps_Next_Level()
    {
        Click("Play");
        BreakAll();
        Assert.Contains(Card, Remarks("passes"));
        Assert.True(Get<Button>("Next Level").interactable);
    }

    [Fact]
    public void Restart_gives_four_lives_and_a_try_that_the_last_level_counts()
    {
        Click("Play");
        LoseLife();
        Click("Restart");
        Assert.Equal(2, Scene);
        Assert.Equal(4, Lives);
        // One Restart makes this the second try, the number the last level's card reports.
        Assert.Equal(2, Get<TriesCounter>("tries_counter").tries);
        Load(7);
        BreakAll();
        Assert.Equal("Что ж! Поздравляю, вы свободны. И всего-то со 2-й попытки!", Card);
        Assert.Equal("Все равно уйти на пересдачу (??)", Get<Text>("RestartText").text);
        Assert.False(Get<Button>("Next Level").interactable);
    }

    [Fact]
    public void Last_level_says_s_before_the_third_try()
    {
        Click("Play");
        Click("Restart");
        Click("Restart");
        Load(7);
        BreakAll();
        Assert.Contains(" с 3-й попытки!", Card);
    }

    [Fact]
    public void Fades_take_alpha_from_zero_to_about_one_in_about_a_second()
    {
        Click("Rules");
        Assert.Equal(0, Get<CanvasGroup>("Canvas").alpha);
        GameObject.Find("Canvas").SendMessage("StartFading");
        Run(1.3f);
        Assert.InRange(Get<CanvasGroup>("Canvas").alpha, 0.9f, 1);

        SceneManager.LoadScene(2);
        Run(frame);
        // Dropping RestartText's alpha to 0 and finding 1 a frame later shows that its UIupkeep
        // puts the alpha back within one frame.
        Get<Text>("RestartText").material.color = new Color(1, 1, 1, 0);
        Run(frame);
        Assert.Equal(1, Get<Text>("RestartText").material.color.a);
        Assert.All(alphas, alpha => Assert.Equal(0, alpha()));
        foreach (var name in new[] { "endBox", "congrats", "Next Level" }) GameObject.Find(name).SendMessage("StartFading");
        // Halfway through a fade of about 1 s the alpha sits near 0.5, hence 0.3 to 0.7; by 1.3 s
        // all three are at 0.9 or more.
        Run(0.5f);
        Assert.All(alphas, alpha => Assert.InRange(alpha(), 0.3f, 0.7f));
        Run(0.8f);
        Assert.All(alphas, alpha => Assert.InRange(alpha(), 0.9f, 1));
        Assert.True(Get<Image>("Next Level").enabled);
    }
}
