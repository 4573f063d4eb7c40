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
        float alpha = rend.alpha;
        // The group starts invisible until StartFading is called.
        alpha = 0.0f;
        rend.alpha = alpha;
    }

    IEnumerator FadeIn()
    {
        // Twenty steps of 0.05 every 0.05 s give about one second. Float accumulation can leave
        // the last step just below 1.
        for (float ft = 0.05f; ft <= 1; ft += 0.05f)
        {
            float alpha = rend.alpha;
            alpha = ft;
            rend.alpha = alpha;
            yield return new WaitForSeconds(.05f);
        }
    }

    public void StartFading()
    {
        // The coroutine is started by name, so the string must match the method name.
        StartCoroutine("FadeIn");
    }
}
