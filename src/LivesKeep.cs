using UnityEngine;

public class LivesKeep : MonoBehaviour
{
    public Sprite lives1;
    public Sprite lives2;
    public Sprite lives3;
    public Sprite lives4;

    public int lives;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = lives1;
        lives = 4;
    }

    public void UpdateLife()
    {
        // There is no lower bound here. The level ends when transition sees 0.
        lives -= 1;
        // Sprites are mapped as 3 → lives2, 2 → lives3, 1 → lives4. At 0 the sprite is left
        // unchanged.
        if (lives == 3)
        {
            GetComponent<SpriteRenderer>().sprite = lives2;
        }
        else if (lives == 2)
        {
            GetComponent<SpriteRenderer>().sprite = lives3;
        }
        if (lives == 1)
        {
            GetComponent<SpriteRenderer>().sprite = lives4;
        }

    }

    private void Awake()
    {
        // Lives persist across scene loads, and ButtonHandler.Restart destroys this object to
        // reset them.
        DontDestroyOnLoad(GameObject.Find("health"));
    }
}
