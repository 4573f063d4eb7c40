using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Плавная проявка текста.
/// Добавлен к тексту, который должен быть в Канвасе и под его Панелью.
/// Ради корректности плавной проявки было проще убрать TextMeshPro с текста.
/// </summary>
public class FadeForText : MonoBehaviour
{
    Text txt;
    void Start()
    {
        // This uses the object named "congrats" and not its own component, so that object must
        // exist in the scene.
        txt = GameObject.Find("congrats").GetComponent<Text>();
        Color objectColor = txt.material.color;
        objectColor.a = 0;
        // The alpha is set on the text material, which is why the text must be a plain Text and
        // not TextMeshPro.
        txt.material.color = objectColor;
    }

    IEnumerator FadeIn()
    {
        // About one second: alpha rises in 0.05 steps every 0.05 s.
        for (int step = 1; step <= 20; step++)
        {
            Color objectColor = txt.material.color;
            objectColor.a = step * 0.05f;
            txt.material.color = objectColor;
            yield return new WaitForSeconds(.05f);
        }
    }

    public void StartFading()
    {
        StartCoroutine("FadeIn");
    }
}
