/*
 * Spawns a copy of its own object every time seconds at a free grid point among the blocks and
 * puts each copy under question_blocks. Update schedules one SpawnQuestion through Invoke, and
 * spawn_finished blocks further scheduling until that spawn runs, so only one call waits at a
 * time. GeneratePosition tests grid points against colliders within radius and picks one of the
 * free ones at random.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Спавн блоков-ловушек (красных).
/// </summary>
public class QuesSpawner : MonoBehaviour
{
    private Transform Spawn;
    Rigidbody2D block;
    private player player;
    public Sprite sprite;
    private GameObject ball;
    private ball in_ball;
    public int time;
    public float radius;
    bool spawn_finished;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = sprite;
        Spawn = GetComponent<Transform>();
        block = GetComponent<Rigidbody2D>();
        ball = GameObject.Find("ball");
        in_ball = ball.GetComponent<ball>();
        GameObject player_scr = GameObject.Find("player");
        player = player_scr.GetComponent<player>();
        spawn_finished = true;
    }

    // Update is called once per frame
    void Update()
    {
            if (spawn_finished)
            {
                spawn_finished = false;
                Invoke("SpawnQuestion", time);
            }
    }

    void SpawnQuestion()
    {
        Debug.Log("block spawning");
        Rigidbody2D block_info = Instantiate(block, GeneratePosition(), Spawn.rotation);
        Debug.Log("spawned!");
        // The copy carries this spawner too: it is turned off, so only this one goes on spawning.
        block_info.GetComponent<QuesSpawner>().enabled = false;
        Transform block_parent = GameObject.Find("question_blocks").transform;
        block_info.transform.parent = block_parent;
        spawn_finished = true;
    }

    /// <summary>
    /// генерация позиции
    /// </summary>
    private Vector2 GeneratePosition()
    {
        float pos_x = -10f;
        float pos_y = -10f;
        List<List<float>> vals = new List<List<float>>();
        // The grid runs x from -5.2 to 4.8 and y from -1.4 to 3.1 in steps of 0.5, giving 21 × 10
        // = 210 points; a point is kept when a circle of radius around it touches no 2D collider.
        for (float posx = -5.2f; posx < 5.2f; posx += 0.5f)
        {
            for (float posy = -1.4f; posy < 3.5f; posy += 0.5f)
            {
                if (!Physics2D.OverlapCircle(new Vector2(posx, posy), radius))
                {
                    vals.Add(new List<float> { posx, posy });
                }
            }
        }
        if (vals.Count > 0)
        {
            int ind = Random.Range(0, vals.Count);
            pos_x = vals[ind][0];
            pos_y = vals[ind][1];
        }


        Debug.Log ("calculating position");
        // (-10, -10) is never on the grid, so it means no free point was found, and the block is
        // then placed at (-6, 5).
        if (pos_x == -10.0f && pos_y == -10.0f)
        {
            return new Vector2(-6f, 5f);
        }
        else return new Vector2(pos_x, pos_y);
    }
}
