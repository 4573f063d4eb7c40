using UnityEngine;

/// <summary>
/// Спавн горошины телефона.
/// </summary>
public class PhoneSpawner : MonoBehaviour
{
    public int mint, maxt;  // диапазон времени для спавна горошины
    private Transform Spawn;
    Rigidbody2D phone;
    private player player;
    GameObject ball;
    ball in_ball;
    bool space_pressed;
    public bool last_despawned;
    bool first_fired;
    // Start is called before the first frame update
    void Start()
    {
        Spawn = GetComponent<Transform>();
        phone = GetComponent<Rigidbody2D>();
        ball = GameObject.Find("ball");
        in_ball = ball.GetComponent<ball>();
        GameObject player_scr = GameObject.Find("player");
        player = player_scr.GetComponent<player>();
        space_pressed = in_ball.space_pressed;
        last_despawned = true;
    }

    // сброс был ли запущен прошлый снаряд
    void Update()
    {
        Debug.Log(last_despawned);
        space_pressed = in_ball.space_pressed;
        // Only one spawn is scheduled per cycle. last_despawned is set back to true by
        // player.TurnOffPhone after the power-up ends.
        if (space_pressed && last_despawned && ball.transform.position.y < 0)
        {
            
            last_despawned = false;
            // The integer overload of Random.Range excludes maxt, so the delay is mint to maxt-1
            // seconds.
            int delay = Random.Range(mint, maxt);
            Invoke("SpawnBuff", delay);
        }
    }

    /// <summary>
    /// создание бафа
    /// </summary>
    private Vector2 GeneratePosition()
    {
        float pos_y;
        // A 2-unit gap is kept beyond each paddle edge so the power-up never appears right on the
        // paddle.
        float left_border_right = player.transform.position.x - player.transform.lossyScale.x / 2 - 2f;  // местоположение игрока смещено на половину размера
        float right_border_left = player.transform.position.x + player.transform.lossyScale.x / 2 + 2f;
        float[] limit_player = { left_border_right, right_border_left };
        float[] limit_field = { -4.3f, 4.3f };  // границы спавна
        int side = Random.Range(0, 2);
        // Side 0 spans -4.3 to the left gap, and side 1 spans the right gap to 4.3. With the
        // paddle at x 0 and width 1, these are -4.3..-2.5 or 2.5..4.3.
        float pos_x = Random.Range(limit_field[side], limit_player[side]);
        pos_y = -3.79f;
        return new Vector2(pos_x, pos_y);
    }

    void SpawnBuff()
    {
        // The copy's own spawner is turned off, so only this one schedules power-ups.
        Instantiate(phone, GeneratePosition(), Spawn.rotation).GetComponent<PhoneSpawner>().enabled = false;
            
    }
}
