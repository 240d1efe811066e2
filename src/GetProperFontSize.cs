/*
 * Sizes the attached Text's font once at start from screen height.
 */
using UnityEngine;
using UnityEngine.UI;

public class getProperFontSize : MonoBehaviour
{
    public int NLines = 7;

    void Start()
    {
        // 7行分表示したい場合、NLineを７にして使用
        GetComponent<Text>().fontSize = Screen.height / NLines / 4;
    }
}
