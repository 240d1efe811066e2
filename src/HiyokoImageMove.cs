/*
 * Pulses this object's scale while GameMgrHoikuen.SceneInt is 22. In any other scene the counter
 * stops, so the scale holds its last value.
 */
using UnityEngine;

public class HiyokoImageMove : MonoBehaviour
{
    int t=0;
    RectTransform RT;

    [SerializeField] private GameObject OBJ_GameMgr;
    GameMgrHoikuen _GameMgr;
    void Start()
    {
        RT = GetComponent<RectTransform>();
        _GameMgr = OBJ_GameMgr.GetComponent<GameMgrHoikuen>();
    }

    void Update()
    {
        if(_GameMgr.SceneInt == 22)
        { t++;}

    // t counts frames, so one cycle takes about 63 frames (2π / 0.1). Width swings ±10% and height
    // ±5%.
    RT.localScale = new Vector2(1 + Mathf.Sin(t*0.1f)*0.1f,1 + Mathf.Sin(t*0.1f)*0.05f);
    }
}
