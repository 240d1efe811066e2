/*
 * Runs a five-slot color puzzle: each press cycles one slot's Image through eight tints, all at
 * alpha 0.6. When all five states equal the stored answers, the GameMgrHoikuen on this object is
 * told puzzle 21 is cleared. Start builds the arrays and caches the Images, so it must run before
 * any press.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gimmick21 : MonoBehaviour
{
    [SerializeField] private List<GameObject> OBJ_Gimmicks;
    /// <summary>
    /// Eight states, one per color case: 0 white, then red, orange, yellow, green, blue, dark blue
    /// and purple for 1 to 7.
    /// </summary>
    [SerializeField] private int GimmickStatusMax = 8;

    GameMgrHoikuen _GameMgr;

    int[] GimmickStatus;
    int[] GimmickAnswer;
    Image[] Im;
    int GimmickNum;

    // Start is called before the first frame update
    void Start()
    {
        _GameMgr = GetComponent<GameMgrHoikuen>();
        GimmickNum = OBJ_Gimmicks.Count;

        GimmickStatus = new int[GimmickNum];
        GimmickAnswer = new int[GimmickNum];
        Im = new Image[GimmickNum];

        // The check reads indices 0 to 4, so OBJ_Gimmicks needs at least five entries; answers 5,
        // 1, 6, 7, 4 mean blue, red, dark blue, purple and green.
        GimmickAnswer[0] = 5;
        GimmickAnswer[1] = 1;
        GimmickAnswer[2] = 6;
        GimmickAnswer[3] = 7;
        GimmickAnswer[4] = 4;

        for (int i = 0; i < GimmickNum; i++) { GimmickStatus[i] = 0; }

        for (int i = 0; i < GimmickNum; i++)
        {
            Im[i] = OBJ_Gimmicks[i].GetComponent<Image>();
            // Statuses are all 0 here, so every slot starts white at alpha 0.6.
            switch (GimmickStatus[i])
            {
                case 0:
                    Im[i].color = new Color(1f, 1f, 1f, 0.6f);
                    break;
                case 1:
                    Im[i].color = new Color(0.9f, 0f, 0.07f, 0.6f);
                    break;
                case 2:
                    Im[i].color = new Color(0.95f, 0.6f, 0f, 0.6f);
                    break;
                case 3:
                    Im[i].color = new Color(1f, 0.95f, 0f, 0.6f);
                    break;
                case 4:
                    Im[i].color = new Color(0.6f, 0.8f, 0.15f, 0.6f);
                    break;
                case 5:
                    Im[i].color = new Color(0f, 0.6f, 0.9f, 0.6f);
                    break;
                case 6:
                    Im[i].color = new Color(0.1f, 0.15f, 0.55f, 0.6f);
                    break;
                case 7:
                    Im[i].color = new Color(0.55f, 0.05f, 0.55f, 0.6f);
                    break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {}

    public void GimmickButton(int GBInt)
    {
        Sound.PlaySe("ButtonPushed", 7);

        // Wraps with modulo: a slot at 7 goes to (7 + 1) % 8 = 0 and turns white again.
        GimmickStatus[GBInt] = (GimmickStatus[GBInt] + 1) % GimmickStatusMax;

        switch (GimmickStatus[GBInt])
        {
            case 0:
                Im[GBInt].color = new Color(1f, 1f, 1f, 0.6f);
                break;
            case 1:
                Im[GBInt].color = new Color(0.9f, 0f, 0.07f, 0.6f);
                break;
            case 2:
                Im[GBInt].color = new Color(0.95f, 0.6f, 0f, 0.6f);
                break;
            case 3:
                Im[GBInt].color = new Color(1f, 0.95f, 0f, 0.6f);
                break;
            case 4:
                Im[GBInt].color = new Color(0.6f, 0.8f, 0.15f, 0.6f);
                break;
            case 5:
                Im[GBInt].color = new Color(0.2f, 0.7f, 0.98f, 0.6f);
                break;
            case 6:
                Im[GBInt].color = new Color(0.1f, 0.15f, 0.55f, 0.6f);
                break;
            case 7:
                Im[GBInt].color = new Color(0.55f, 0.05f, 0.55f, 0.6f);
                break;
        }

        // Checked on every press, so GimmickClear can run again if the slots cycle back to the
        // answer later.
        if (GimmickStatus[0] == GimmickAnswer[0] && GimmickStatus[1] == GimmickAnswer[1] && GimmickStatus[2] == GimmickAnswer[2]
            && GimmickStatus[3] == GimmickAnswer[3] && GimmickStatus[4] == GimmickAnswer[4])
        {
            _GameMgr.GimmickClear(21);
        }
    }
}
