/*
 * Runs an eight-slot puzzle. Each button press cycles one slot's status and updates its image, and
 * when all eight statuses equal the fixed answer array, GameMgrHoikuen.GimmickClear(24) is called.
 * Start sizes the arrays from OBJ_Gimmicks, fills in the answers, resets every status to 0 and
 * draws the initial state, so it must run before GimmickButton.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gimmick24 : MonoBehaviour
{

    /// <summary>
    /// Must hold at least eight entries, since the answers and the clear check use indices 0 to 7.
    /// </summary>
    [SerializeField] private List<GameObject> OBJ_Gimmicks;
    GameMgrHoikuen _GameMgr;

    int[] GimmickStatus;
    int[] GimmickAnswer;
    Image[] Im;
    int GimmickNum;

    /// <summary>
    /// Statuses cycle from 0 to GimmickStatusMax-1. Only 0 to 3 have cases in the switches, so with
    /// a larger value the image stays unchanged for the extra statuses.
    /// </summary>
    [SerializeField] int GimmickStatusMax = 4;
    /// <summary>
    /// Statuses 1, 2 and 3 show Sprites 0, 1 and 2, so at least three sprites are needed.
    /// </summary>
    [SerializeField] List<Sprite> Sprites;

    void Start()
    {
        _GameMgr = GetComponent<GameMgrHoikuen>();

        GimmickNum = OBJ_Gimmicks.Count;
        GimmickStatus = new int[GimmickNum];
        GimmickAnswer = new int[GimmickNum];
        Im = new Image[GimmickNum];

        GimmickAnswer[0] = 3;
        GimmickAnswer[1] = 3;
        GimmickAnswer[2] = 2;
        GimmickAnswer[3] = 1;
        GimmickAnswer[4] = 3;
        GimmickAnswer[5] = 1;
        GimmickAnswer[6] = 2;
        GimmickAnswer[7] = 1;

        for (int i = 0; i < GimmickNum; i++)
        {
            GimmickStatus[i] = 0;
        }

        // Every status is 0 here, so every image starts fully transparent. The other cases match
        // GimmickButton.
        for (int i = 0; i < GimmickNum; i++)
        {
            Im[i] = OBJ_Gimmicks[i].GetComponent<Image>();
            switch (GimmickStatus[i])
            {
                case 0:
                    Im[i].color = new Color(0, 0, 0, 0);
                    break;
                case 1:
                    Im[i].color = new Color(1, 1, 1, 1);
                    Im[i].sprite = Sprites[0];
                    break;
                case 2:
                    Im[i].color = new Color(1, 1, 1, 1);
                    Im[i].sprite = Sprites[1];
                    break;
                case 3:
                    Im[i].color = new Color(1, 1, 1, 1);
                    Im[i].sprite = Sprites[2];
                    break;
            }

        }
    }
    void Update()
    {

    }

    public void GimmickButton(int GBInt)
    {
        Sound.PlaySe("ButtonPushed", channel: 7);
        // Example with the default max of 4: a slot at 3 goes to (3 + 1) % 4 = 0 and is hidden
        // again.
        GimmickStatus[GBInt] = (GimmickStatus[GBInt] + 1) % GimmickStatusMax;

        switch (GimmickStatus[GBInt])
        {
            case 0:
                Im[GBInt].color = new Color(0, 0, 0, 0);
                break;
            case 1:
                Im[GBInt].color = new Color(1, 1, 1, 1);
                Im[GBInt].sprite = Sprites[0];
                break;
            case 2:
                Im[GBInt].color = new Color(1, 1, 1, 1);
                Im[GBInt].sprite = Sprites[1];
                break;
            case 3:
                Im[GBInt].color = new Color(1, 1, 1, 1);
                Im[GBInt].sprite = Sprites[2];
                break;
        }

        // Tested after every press, so the clear call happens again on any press that leaves all
        // eight slots matching.
        if (GimmickStatus[0] == GimmickAnswer[0] &&
            GimmickStatus[1] == GimmickAnswer[1] &&
            GimmickStatus[2] == GimmickAnswer[2] &&
            GimmickStatus[3] == GimmickAnswer[3] &&
            GimmickStatus[4] == GimmickAnswer[4] &&
            GimmickStatus[5] == GimmickAnswer[5] &&
            GimmickStatus[6] == GimmickAnswer[6] &&
            GimmickStatus[7] == GimmickAnswer[7])
        {
            _GameMgr.GimmickClear(24);
        }
    }
}
