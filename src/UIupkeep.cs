using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Вывод UI-кнопок и иных элементов интерфейса.
/// </summary>
public class UIupkeep : MonoBehaviour
{
    Text text;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        Color objectColor = text.material.color;
        objectColor.a = 1;
        // This sets the text material back to full alpha, since the fade scripts set material
        // alpha to 0.
        text.material.color = objectColor;
    }
}
