using UnityEngine;
using UnityEngine.SceneManagement;

//左右に動くブロック
public class Gimmick01 : MonoBehaviour
{
    [SerializeField]private float sinpuku=0.4f;//横に振れる時の振幅
    RectTransform RT;//自分の位置情報
    private int t;
    //これがtrueの時のみ垂直方向に動く、初期値はfalseなので、上下運動を行うものは個別で設定する必要あり
    [SerializeField]private bool Vertical = false;
    private Vector2 minVec;
    private Vector2 maxVec;

    // Start is called before the first frame update
    void Start()
    {
        RT = GetComponent<RectTransform>();
        minVec = RT.anchorMin;
        maxVec = RT.anchorMax;
    }

    // Update is called once per frame
    void Update()
    {
        // t counts up to 1047 and starts again: 1047 * 0.03 is within 0.01 of 10π, five whole
        // periods, so the block goes on smoothly.
        t++;
        if (!Vertical)//Verticalがfalseの時は左右に動く
        {
            //origin座標=centerに表示されるもののcenter座標 を 中心として左右に振れる処理
            RT.anchorMin = new Vector2(minVec.x+sinpuku*Mathf.Sin(t*0.03f),minVec.y);
            // Both anchors get the same offset, so the block keeps its size and only slides;
            // sinpuku 0.4 means up to 40% of the parent's width either way.
            RT.anchorMax = new Vector2(maxVec.x+sinpuku*Mathf.Sin(t*0.03f),maxVec.y);
        }
        else//Verticalがtrueの時は上下に動く
        {
            RT.anchorMin = new Vector2(minVec.x,minVec.y+sinpuku*Mathf.Sin(t*0.03f));
            RT.anchorMax = new Vector2(maxVec.x,maxVec.y+sinpuku*Mathf.Sin(t*0.03f));
        }
        
        if(t>1046)
        {
            t = 0;  //端数調整
        }
    }
}
