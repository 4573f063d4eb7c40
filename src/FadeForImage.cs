/*
 * Hides a UI Image at start and, once StartFading is called, enables it and raises its alpha from
 * 0.05 to 1 in twenty 0.05-second steps, taking about one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Плавная проявка плоских Canvas-объектов (Image объекты).
/// Добавлен к Панелям и Кнопкам.
/// </summary>
public class FadeForImage : MonoBehaviour
{
    Image rend;
    void Start()
    {
        rend = gameObject.GetComponent<Image>();
        Color objectColor = rend.material.color;
        objectColor.a = 0;
        rend.color = objectColor;
    }

    IEnumerator FadeIn()
    {
        for (int step = 1; step <= 20; step++)
        {
            // Each step takes its color from the material, so only the alpha of the Image tint
            // changes.
            Color objectColor = rend.material.color;
            objectColor.a = step * 0.05f;
            rend.color = objectColor;
            yield return new WaitForSeconds(.05f);
        }
    }

    public void StartFading()
    {
        rend.enabled = true;
        StartCoroutine("FadeIn");
    }
}
