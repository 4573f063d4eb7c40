/*
 * Marks a block as cracked after one hit and swaps in the cracked sprite; the ball reads cracked
 * to destroy the block on its next hit.
 */
using UnityEngine;

/// <summary>
/// Разрушение особых блоков.
/// </summary>
public class BlockCracker : MonoBehaviour
{
	public bool cracked;
	public Sprite cracked_task;
	private ball in_ball;
    void Start()
    {
		cracked = false;
		GameObject in_ball_scr = GameObject.Find("ball");
		in_ball = in_ball_scr.GetComponent<ball>();
    }

	public void SendCrack()
	{
		cracked = true;
		GetComponent<SpriteRenderer>().sprite = cracked_task;
	}
}
