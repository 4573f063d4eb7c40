using UnityEngine;

/// <summary>
/// Движение игрока с клавиатуры и во время вопросной/конечной заставки.
/// </summary>
public class player : MonoBehaviour
{
    public float speed;
    private Rigidbody2D _player;
    public bool phone_active;
    public int phone_lifespan;
    private PhoneSpawner spawner;  // для повторного спавна горошины
    private transition trans;
    bool is_end;
    // Start is called before the first frame update
    void Start()
    {
        _player = GameObject.Find("player").GetComponent<Rigidbody2D>();
        
        GameObject trans_scr = GameObject.Find("endBox");
        trans = trans_scr.GetComponent<transition>();
        is_end = false;
        GameObject spawn_scr = GameObject.Find("phoneBuff");
        spawner = spawn_scr.GetComponent<PhoneSpawner>();

    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored once the level has ended.
        is_end = trans.is_end;
        if (!is_end)
        {
            float movX = Input.GetAxisRaw("Horizontal");
            _player.velocity = new Vector2(movX * speed, _player.velocity.y);
        }
        else  // остановить платформу
        {
            _player.velocity = new Vector2(0f, 0f);
        }
        
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Contains is used because spawned copies are named "phoneBuff(Clone)".
        if (col.gameObject.name.Contains("phoneBuff"))
        {
            Destroy(col.gameObject);
            phone_active = true;
            // The power-up lasts phone_lifespan seconds.
            Invoke("TurnOffPhone", phone_lifespan);
        } 
    }

    void TurnOffPhone()
    {
        Debug.Log("phone off");
        phone_active = false;
        // This lets PhoneSpawner schedule the next power-up.
        spawner.last_despawned = true;
    }
}
