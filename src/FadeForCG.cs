using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Плавное появление коробки с текстом и кнопок.
/// </summary>
public class FadeForCG : MonoBehaviour
{
    CanvasGroup rend;
    void Start()
    {
        rend = GetComponent<CanvasGroup>();

        // делаем полностью прозрачным
        // The group starts invisible until StartFading is called.
        rend.alpha = 0.0f;
    }

    IEnumerator FadeIn()
    {
        // Twenty steps of 0.05 every 0.05 s give about one second.
        for (int step = 1; step <= 20; step++)
        {
            rend.alpha = step * 0.05f;
            yield return new WaitForSeconds(.05f);
        }
    }

    public void StartFading()
    {
        // The coroutine is started by name, so the string must match the method name.
        StartCoroutine("FadeIn");
    }
}
