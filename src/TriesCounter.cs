using UnityEngine;

/// <summary>
/// Счетчик попыток.
/// Вызывается в ButtonHandler.
/// </summary>
public class TriesCounter : MonoBehaviour
{
    public int tries;
    // Start is called before the first frame update
    void Start()
    {
        // Start runs only once because the object persists, so the count survives scene loads.
        tries = 1;
    }

    public void AddTry()
    {
        tries += 1;
    }

    private void Awake()
    {
        // The object is kept across scene loads so ButtonHandler can add tries between levels.
        DontDestroyOnLoad(gameObject);
    }
}
