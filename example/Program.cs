// The host's part of the Unity engine: loads the scenes, runs the frames, holds keys, reports contacts
// and clicks buttons, one command a line from standard input, and prints the state after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

const float frame = 0.02f;
// Counts only frames stepped by Run, so the two start-up steps leave t at 0.00.
int frames = 0;
var keys = new System.Collections.Generic.Dictionary<string, KeyCode>
{
    { "space", KeyCode.Space }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow },
};
// The interpolated numbers in Show and State follow the current culture, so this makes them print
// a dot as the decimal sign whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Engine.BuildScene = Scenes.Build;
SceneManager.LoadScene(0);
// LoadScene only queues the load: this first zero-length step builds scene 0 at its end, and the
// second gives the new behaviours Awake, Start and a first Update, all without moving time on.
Engine.Step(0);
Engine.Step(0);

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    var error = Play(words[0], words.Skip(1).ToArray());
    Console.WriteLine(error ?? State());
}

void Run(double seconds)
{
    // The frame count is rounded from the seconds, so wait 1 gives 50 frames; a negative time
    // gives none.
    for (long n = (long)Math.Round(seconds / frame); n > 0; n--, frames++) Engine.Step(frame);
}

string Play(string command, string[] args)
{
    // Joins all arguments but the last trailing ones, so a name with spaces such as Next Level can
    // stand before the numbers or method name that follow it.
    string Name(int trailing) => string.Join(" ", args.Take(args.Length - trailing));
    GameObject Object(int trailing) => GameObject.Find(Name(trailing));
    bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    float x, y;
    if (command == "wait" && args.Length == 1 && Number(args[0], out x))
        Run(x);
    else if (command == "key" && args.Length == 2 && keys.ContainsKey(args[0]) && Number(args[1], out x))
    {
        Input.held.Add(keys[args[0]]);
        Run(x);
        Input.held.Clear();
    }
    else if (command == "hit" && args.Length == 2)
    {
        GameObject a = GameObject.Find(args[0]), b = GameObject.Find(args[1]);
        // When both are missing the message names the first.
        if (!a || !b) return $"no object named {(a ? args[1] : args[0])}";
        // Each side gets the other as its contact, as a collision would reach both objects; hit
        // takes single-word names only, since it needs exactly two arguments.
        a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
        b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
        Run(frame);
    }
    else if (command == "move" && args.Length > 2 && Number(args[^2], out x) && Number(args[^1], out y))
    {
        if (!Object(2)) return $"no object named {Name(2)}";
        Object(2).transform.position = new Vector2(x, y);
        Run(frame);
    }
    else if (command == "click" && args.Length > 0)
    {
        var button = Object(0);
        if (!button || !button.GetComponent<Button>()) return $"no button named {Name(0)}";
        if (!button.GetComponent<Button>().interactable) return $"{Name(0)} is not interactable";
        // The handler method comes from the button's name in Scenes.clicks and is sent to the
        // object named Canvas, not to the button itself.
        GameObject.Find("Canvas").SendMessage(Scenes.clicks[Name(0)]);
        Run(2 * frame); // the second frame starts the scene that the click loads
    }
    else if (command == "send" && args.Length > 1)
    {
        if (!Object(1)) return $"no object named {Name(1)}";
        // The last word is the method name, sent with no argument.
        Object(1).SendMessage(args[^1]);
        Run(frame);
    }
    else if (command == "show" && args.Length > 0)
        return Object(0) ? Show(Object(0)) : $"no object named {Name(0)}";
    else
        return $"can't read: {line}";
    return null;
}

string Show(GameObject g)
{
    var p = g.transform.position;
    var text = $"{g.name}: position ({p.x:0.00}, {p.y:0.00})";
    var sprite = g.GetComponent<SpriteRenderer>();
    if (sprite) text += $", sprite {(sprite.sprite ? sprite.sprite.name : "none")}, alpha {sprite.material.color.a:0.00}";
    var image = g.GetComponent<Image>();
    if (image) text += $", alpha {image.color.a:0.00}, enabled {image.enabled}";
    var label = g.GetComponent<Text>();
    if (label) text += $", text \"{label.text}\", alpha {label.material.color.a:0.00}";
    var group = g.GetComponent<CanvasGroup>();
    if (group) text += $", alpha {group.alpha:0.00}";
    var button = g.GetComponent<Button>();
    if (button) text += $", interactable {button.interactable}";
    return text;
}

string State()
{
    var health = GameObject.Find("health");
    var counter = GameObject.Find("tries_counter");
    var ball = GameObject.Find("ball");
    var paddle = GameObject.Find("player");
    var card = GameObject.Find("congrats");
    // Counts the blocks still attached to either group; a destroyed block leaves its parent at the
    // end of the frame, so it drops out of this count then, and a scene with neither group counts
    // 0.
    int blocks = new[] { "question_blocks", "task_blocks" }.Sum(n => GameObject.Find(n) ? GameObject.Find(n).transform.childCount : 0);
    // Lives and tries print - when their object is absent, as in a scene that never built it.
    var state = $"t={frames * frame:0.00} scene={SceneManager.GetActiveScene().buildIndex}"
        + $" lives={(health ? health.GetComponent<LivesKeep>().lives.ToString() : "-")}"
        + $" tries={(counter ? counter.GetComponent<TriesCounter>().tries.ToString() : "-")} blocks={blocks}";
    if (ball)
    {
        Vector3 p = ball.transform.position;
        Vector2 v = ball.GetComponent<Rigidbody2D>().velocity;
        state += $" ball=({p.x:0.00}, {p.y:0.00}) v=({v.x:0.00}, {v.y:0.00})";
    }
    else state += " ball=none";
    if (paddle) state += $" phone={(paddle.GetComponent<player>().phone_active ? "on" : "off")}";
    if (card) state += $" card=\"{card.GetComponent<Text>().text}\"";
    return state;
}
