using System;
using UnityEngine;

/// <summary>
/// Поведение мяча.
/// PhoneBehavior: уничтожение блоков зданий по одному нажатию.
/// NormalBehavior: уничтожение блоков вопросов и зданий разными способами.
/// </summary>

public class ball : MonoBehaviour
{
	public Sprite phone_ball;
	public Sprite normal_ball;
	public float speedY;
	public float modifier;
	public bool space_pressed;
	private Rigidbody2D _ball;
	private Transform c_parent;
	private GameObject c_object;
	private GameObject player_scr;
	private player player;
	public int count;  // кол-во блоков на сцене
	public int lives;
	private bool phone_mode;

	// Start is called before the first frame update
	void Start()
	{
		GetComponent<SpriteRenderer>().sprite = normal_ball;
		_ball = GetComponent<Rigidbody2D>();
		// The sum of children in both block groups is the number of blocks left. Both objects must
		// exist under these exact names.
		count = GameObject.Find("question_blocks").transform.childCount + GameObject.Find("task_blocks").transform.childCount;
		player_scr = GameObject.Find("player");
		player = player_scr.GetComponent<player>();
		phone_mode = false;
		space_pressed = false;
		lives = 4;
	}

	// Update is called once per frame
	void Update()
	{
		// The persistent "health" object owns the lives, so the local value is overwritten every
		// frame.
		lives = GameObject.Find("health").GetComponent<LivesKeep>().lives;
		Debug.Log(lives);
		// The count is rebuilt from the scene each frame, so decrements made elsewhere last only
		// until the next frame.
		count = GameObject.Find("question_blocks").transform.childCount + GameObject.Find("task_blocks").transform.childCount;
		// отпускание мяча в свободный полет
		if (Input.GetKey(KeyCode.Space) && !space_pressed)  // генерирует лишь один угол, поэтому пробел работает один раз
		{
			// The horizontal speed is an integer from -3 to 2, because the upper bound of Next is
			// exclusive. The vertical speed is always speedY.
			_ball.velocity = new Vector2(generate_angle(), speedY);
			space_pressed = true;
		}

		// смена поведения, вид мяча
		if (player.phone_active)
		{
			GetComponent<SpriteRenderer>().sprite = phone_ball;
			phone_mode = true;
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = normal_ball;
			phone_mode = false;
		}
		// присоединение к платформе пока не нажат пробел (поведение буквально как в арканоиде)
		if (!space_pressed)
		{
			float x = player_scr.transform.position.x;
			// A fixed height keeps the ball resting just above the paddle until launch.
			float y = -3.61f;
			transform.position = new Vector2(x, y);
		}
		// сброс мяча к платформе при смерти
		if (transform.position.y < -5f)
		{
			space_pressed = false;
			GameObject.Find("health").GetComponent<LivesKeep>().UpdateLife();
		}
		// невошебный случай, когда мяч падает горизонтально
		if (space_pressed && Math.Abs(_ball.velocity.x) < 1)  
		{
			_ball.velocity = new Vector2(generate_angle(), _ball.velocity.y);
		}
		// реализация -- конец -- перенесена в объект transitions
	}

	/// <summary>
	/// The result is in the range -3..2. A new Random is created on each call.
	/// </summary>
	int generate_angle()
	{
		// Генерация угла
		System.Random rnd = new System.Random();
		return rnd.Next(-3, 3);    // угол начальной скорости для горизонтального движения
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		// The parent's name decides whether the hit was a block or a border.
		c_parent = col.gameObject.transform.parent;
		c_object = col.gameObject;

		// при соприкосновении с любым объектом
		if (phone_mode)
		{
			PhoneBehavior();
		}
		else
		{
			NormalBehavior();
		}

		// соприкосновение с ракеткой игрока
		if (col.gameObject.name == "player")
		{
			// The paddle multiplies speed by modifier and borders divide it back. With modifier
			// 1.1, a speed of 5 becomes 5.5 after the paddle and 5 again after a border.
			_ball.velocity = new Vector2(_ball.velocity.x * modifier, _ball.velocity.y * modifier);
		}

		// при соприкосновении с бортиками
		if (c_parent.name == "border")
		{
			_ball.velocity = new Vector2(_ball.velocity.x / modifier, _ball.velocity.y / modifier);
		}
	}

	/// <summary>
	/// поведение в обычном состоянии
	/// </summary>
	void NormalBehavior()
	{
		// A block is recognised by its grandparent being named "blocks".
		if (c_parent.parent.name == "blocks" )
		{  
			// при столкновении с блоком
			if (c_parent.name == "question_blocks")
			{
				Destroy(c_object);
			}
			else
			{
				// при столкновении с зданием
				BlockCracker child_scr = c_object.GetComponent<BlockCracker>();
				// Task blocks take two hits: the first cracks them, the second destroys them.
				if (child_scr.cracked)   // если на блоке уже есть трещина (одного удара), то уничтожь блок
				{
					Destroy(c_object);
				}
				else    // если трещин нет, то помечай блок как треснутый и меняй спрайт
				{
					child_scr.SendCrack();
				}  
			} 
		}
	}
	
	/// <summary>
	/// поведение с горошиной телефона
	/// </summary>
	void PhoneBehavior()
	{
		// With the phone power-up, any block breaks in one hit, cracked or not.
		if (c_parent.parent.name == "blocks")
		{
			Destroy(c_object);
			count -= 1;
		}
	}
}
