using UnityEngine;
using UnityEngine.UI;

public class getProperFontSize : MonoBehaviour
{
    public int NLines = 7;

    void Start()
    {
        Text _this = GetComponent<Text>();

        int x = Screen.height;

        // 7行分表示したい場合、NLineを７にして使用
        _this.fontSize = x / NLines / 4;
    }
}
