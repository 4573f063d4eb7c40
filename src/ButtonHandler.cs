using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Движение между разными сценами и  рестарт. 
/// Содержит также счетчик попыток.
/// </summary>
public class ButtonHandler : MonoBehaviour
{
    public int tries;  // кол-во попыток
    // Start is called before the first frame update
    public void Start()
    { 
        tries = 1;
    }

    public void Restart()
    {
        // The persistent health object is removed so the reloaded level creates a fresh one with 4
        // lives.
        Destroy(GameObject.Find("health"));
        // Build index 2 is the first level, the same scene that StartGame loads.
        SceneManager.LoadScene(2);
        // LoadScene finishes on a later frame, so this finds the counter that survived through
        // DontDestroyOnLoad.
        GameObject scr_holder = GameObject.Find("tries_counter");
        TriesCounter scr = scr_holder.GetComponent<TriesCounter>();
        scr.AddTry();
    }

    public void NextLevel()     // переход на следующую сцену
    {
        // Levels must sit in consecutive build indices.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void ShowRules()     // переход на сцену с правилами
    {
        SceneManager.LoadScene(1);
    }

    public void BackToMenu()    // переход на сцену главного меню
    {
        SceneManager.LoadScene(0);
    }

    public void StartGame()    // переход на сцену первого уровня
    {
        SceneManager.LoadScene(2);
    }
}
