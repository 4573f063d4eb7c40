/*
 * Ends a level when the health object's lives reach zero or when the ball reports no blocks left,
 * then shows a closing box with a random remark. Update polls both values each frame. EndScene
 * sets is_end, writes the remark, starts the fades on the box, the text and the Next Level button,
 * and destroys the ball. generate_card picks the remark and, on a loss or on build index 7,
 * disables the Next Level button.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Код завершения уровня.
/// Определяет - была ли попытка прервана, или был сделан весь уровень.
/// Выводит соответствующую подпись под коробкой, подключает отображение панелей.
/// </summary>
public class transition : MonoBehaviour
{

    string[] deaths = {                 // значения для поражения
        "Как вы спокойно спите?",
        "Что там под столом?",
        "Комиссии привет.",
        "Лучше б я в школу работать пошел...",
        "*глубокий, полный разочарования вздох*",
        "И для этого я получал ученую степень?",
        "Впервые вас вижу.",
        "Не унывайте, еще увидимся!",
        "Понабирают...",
    };

    string[] passes = {                 // значения для прохождения уровня
        "На отличника идете?",
        "Неужели! По вам и не скажешь.",
        "Сегодня не увольняюсь.",
        "Ну наконец-то!",
        "Долго учили?",
        "Рано радуетесь.",
        "Не зазнавайтесь. Вот на физтехе...",
        "Признавайтесь, где телефон прячете?",
        "Ну-ну.",
    };

    int count;
    int lives;
    string card;
    ball in_ball;
    FadeForImage but_fade;
    FadeForObject box_fade;
    FadeForText text_fade;
    SpriteRenderer box_c;
    /// <summary>
    /// Public because player reads it from the transition on endBox to stop the paddle.
    /// </summary>
    public bool is_end;   
    Text end_t;
    
    /// <summary>
    /// Инициализация объектов 
    /// </summary>
    void Start()
    {
        is_end = false;
        GameObject box_scr = GameObject.Find("endBox");
        box_c = box_scr.GetComponent<SpriteRenderer>();
        box_fade = box_scr.GetComponent<FadeForObject>();
        GameObject text_scr = GameObject.Find("congrats");
        end_t = text_scr.GetComponent<Text>();
        text_fade = text_scr.GetComponent<FadeForText>();
        but_fade = GameObject.Find("Next Level").GetComponent<FadeForImage>();
        GameObject ball_scr = GameObject.Find("ball");
        in_ball = ball_scr.GetComponent<ball>();
    }

    void Update()
    {
        count = in_ball.count;
        lives = GameObject.Find("health").GetComponent<LivesKeep>().lives;
        // цикл смерти
        if (!is_end && lives == 0)
        {
            // генерация значения
            card = generate_card(true);
            EndScene(card);

        }
        // цикл успешного прохождения
        if (!is_end && count == 0)
        {
            // генерация значения
            card = generate_card(false);
            // When lives and count reach zero in the same frame, the death branch has already set
            // is_end, so this branch is skipped and the loss wins.
            EndScene(card);
        }
    }

    string generate_card(bool is_dead)
    {
        string card;

        System.Random rnd = new System.Random();
        // One index is drawn from deaths and reused for passes; both arrays hold nine entries, so
        // it stays in range for either.
        int ind = rnd.Next(0, deaths.Length);
        // ---------------- условие для пересдачи ---------------------------------------
        if (SceneManager.GetActiveScene().buildIndex == 7)   
        {
            int tries = GameObject.Find("tries_counter").GetComponent<TriesCounter>().tries;
            string preposition = "";
            // Two tries gives the form "со 2-й", and any other count takes "с", e.g. "с 3-й".
            if (tries == 2)
            {
                preposition = "со";
            } else
            {
                preposition = "с";
            }
            card = "Что ж! Поздравляю, вы свободны. И всего-то " + preposition + " " + tries + "-й попытки!";
            GameObject.Find("RestartText").GetComponent<Text>().text = "Все равно уйти на пересдачу (??)";
            // On this scene the Next Level button is disabled for both a loss and a win.
            SetDeathButtons();
        } else if (is_dead)
        {
            card = deaths[ind];
            SetDeathButtons();
        } else
        {
            card = passes[ind];
        }
        return card;
    }

    void SetDeathButtons()
    {
        GameObject next_level = GameObject.Find("Next Level");
        Button but = next_level.GetComponent<Button>();
        // Only interactability is turned off; the button still fades in through but_fade.
        but.interactable = false;  
    }

    void ShowBox()
    {
        Color objectColor = box_c.material.color;
        objectColor.a = 1;
        box_c.material.color = objectColor;

        Color textColor = end_t.material.color;
        textColor.a = 1;
        end_t.material.color = textColor;
    }

    void EndScene(string card)
    {
        is_end = true;
        end_t.text = card;
        // ShowBox runs half a second later and sets full alpha on the box and text materials
        // directly.
        Invoke("ShowBox", 0.5f);
        box_fade.StartFading();
        text_fade.StartFading();
        but_fade.StartFading();

        Destroy(GameObject.Find("ball"));
    }
}
