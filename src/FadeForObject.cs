/*
 * Makes a sprite's material transparent at start and fades it in over about one second once
 * StartFading is called, in twenty alpha steps of 0.05.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Плавная проявка спрайтов(декораций).
/// Добавлен к Закрывающей панели (EndBox).
/// </summary>
public class FadeForObject : MonoBehaviour
{
    SpriteRenderer rend;
    void Start()
    {
        rend = gameObject.GetComponent<SpriteRenderer>();
        Color objectColor = rend.material.color;
        objectColor.a = 0;
        rend.material.color = objectColor;
    }

    IEnumerator FadeIn()
    {
        for (int step = 1; step <= 20; step++)
        {
            Color objectColor = rend.material.color;
            objectColor.a = step * 0.05f;
            rend.material.color = objectColor;
            yield return new WaitForSeconds(.05f);
        }
    }

    public void StartFading()
    {
        // The coroutine is started by name, so the method must stay called FadeIn.
        StartCoroutine("FadeIn");
    }
}
