/*
 * Slides a UI element's anchors along one axis by moveLength in a repeating loop. Start records
 * the starting and target anchor values on x, or on y when Vertical is set. Update then blends
 * between them one step per frame and jumps back to the start after the last step.
 */
using UnityEngine;

public class YajirushiMove : MonoBehaviour
{
    //移動量
    [SerializeField]
    float moveLength = 0.05f;
    //最大カウント
    int maxcount = 30;


    /// <summary>
    /// When true, the y anchors move; otherwise the x anchors move.
    /// </summary>
    [SerializeField]
    bool Vertical;

    //今のカウント
    int count;

    RectTransform TS;

    Vector2 MinAnc;

    Vector2 MaxAnc;
    //移動後のアンカー
    float targetmin, targetmax;
    //移動前のアンカー
    float frommin, frommax;

    /// <summary>
    /// Interpolated anchor values for the current frame; in vertical mode they hold y values
    /// despite the names.
    /// </summary>
    float minx, maxx;


    // Start is called before the first frame update
    void Start()
    {
        if (!Vertical)
        {
            TS = GetComponent<RectTransform>();
            MinAnc = TS.anchorMin;
            MaxAnc = TS.anchorMax;
            //開始指定
            frommin = TS.anchorMin.x;
            frommax = TS.anchorMax.x;

            //終了指定
            targetmin = TS.anchorMin.x + moveLength;
            // Both anchors shift by the same amount, so the element moves without changing size.
            targetmax = TS.anchorMax.x + moveLength;

            // Leaves before the vertical setup so only the x values are recorded.
            return;
        }

        TS =GetComponent<RectTransform>();
        MinAnc = TS.anchorMin;
        MaxAnc = TS.anchorMax;
        //開始指定
        frommin = TS.anchorMin.y;
        frommax = TS.anchorMax.y;

        //終了指定
        targetmin = TS.anchorMin.y + moveLength;
        targetmax = TS.anchorMax.y + moveLength;
    }

    // Update is called once per frame
    void Update()
    {
        // count runs from 0 to maxcount inclusive, so each cycle takes 31 frames; with moveLength
        // 0.05 and count 15, both anchors sit 0.025 past their start.
        if (!Vertical)
        {
            //線形補完
            minx = frommin * (1f - (float)count / maxcount) + targetmin * count / maxcount;
            maxx = frommax * (1f - (float)count / maxcount) + targetmax * count / maxcount;

            TS.anchorMin = new Vector2(minx, TS.anchorMin.y);
            TS.anchorMax = new Vector2(maxx, TS.anchorMax.y);

            //count加算
            count++;

            //countが最大になったら終了
            if (count > maxcount)
            {
                // Restarts the cycle, so the next frame snaps the anchors back to their start
                // values.
                count = 0;
                return;
            }
        }
        else
        {
            //線形補完
            minx = frommin * (1f - (float)count / maxcount) + targetmin * count / maxcount;
            maxx = frommax * (1f - (float)count / maxcount) + targetmax * count / maxcount;

            TS.anchorMin = new Vector2(TS.anchorMin.x, minx);
            TS.anchorMax = new Vector2(TS.anchorMax.x, maxx);

            //count加算
            count++;

            //countが最大になったら終了
            if (count > maxcount)
            {
                // Same wrap as the horizontal branch, so the next frame snaps back to the start.
                count = 0;
            }
        }
    }
}
