/*
 * Runs a four-slot picture puzzle: each press cycles one slot through six states, where state 0
 * hides the slot and states 1 to 5 show a sprite. When all four states equal the stored answers,
 * the GameMgrHoikuen on this object is told puzzle 15 is cleared. Start builds the arrays and
 * caches each slot's Image, so it must run before any press.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gimmick15 : MonoBehaviour
{
    [SerializeField] private List<GameObject> OBJ_Gimmicks;
    /// <summary>
    /// Six states: 0 is empty and 1 to 5 map to Sprites[status - 1], so Sprites needs at least five
    /// entries.
    /// </summary>
    [SerializeField] private int GimmickStatusMax = 6;

    GameMgrHoikuen _GameMgr;

    int[] GimmickStatus;
    int[] GimmickAnswer;
    Image[] Im;
    int GimmickNum;
    [SerializeField] private List<Sprite> Sprites;

    // Start is called before the first frame update
    void Start()
    {
        _GameMgr = GetComponent<GameMgrHoikuen>();
        GimmickNum = OBJ_Gimmicks.Count;

        GimmickStatus = new int[GimmickNum];
        GimmickAnswer = new int[GimmickNum];
        Im = new Image[GimmickNum];

        // Answers 4, 1, 3, 2 mean the slots must show Sprites[3], Sprites[0], Sprites[2] and
        // Sprites[1]; the check reads four slots, so OBJ_Gimmicks needs at least four entries.
        GimmickAnswer[0] = 4;
        GimmickAnswer[1] = 1;
        GimmickAnswer[2] = 3;
        GimmickAnswer[3] = 2;

        for (int i = 0; i < GimmickNum; i++) { GimmickStatus[i] = 0; }

        for (int i = 0; i < GimmickNum; i++)
        {
            Im[i] = OBJ_Gimmicks[i].GetComponent<Image>();
            // All statuses are 0 here, so only the transparent case runs and each slot starts
            // hidden.
            switch (GimmickStatus[i])
            {
                case 0:
                    Im[i].color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                    break;
                case 1:
                    Im[i].color = new Color(1f, 1f, 1f, 1f);
                    Im[i].sprite = Sprites[0];
                    break;
                case 2:
                    Im[i].color = new Color(1f, 1f, 1f, 1f);
                    Im[i].sprite = Sprites[1];
                    break;
                case 3:
                    Im[i].color = new Color(1f, 1f, 1f, 1f);
                    Im[i].sprite = Sprites[2];
                    break;
                case 4:
                    Im[i].color = new Color(1f, 1f, 1f, 1f);
                    Im[i].sprite = Sprites[3];
                    break;
                case 5:
                    Im[i].color = new Color(1f, 1f, 1f, 1f);
                    Im[i].sprite = Sprites[4];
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

        // Wraps with modulo: a slot at 5 goes to (5 + 1) % 6 = 0 and hides.
        GimmickStatus[GBInt] = (GimmickStatus[GBInt] + 1) % GimmickStatusMax;

        switch (GimmickStatus[GBInt])
        {
            case 0:
                // State 0 only sets alpha to 0 and leaves the last sprite in place, hidden.
                Im[GBInt].color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                break;
            case 1:
                Im[GBInt].color = new Color(1f, 1f, 1f, 1f);
                Im[GBInt].sprite = Sprites[0];
                break;
            case 2:
                Im[GBInt].color = new Color(1f, 1f, 1f, 1f);
                Im[GBInt].sprite = Sprites[1];
                break;
            case 3:
                Im[GBInt].color = new Color(1f, 1f, 1f, 1f);
                Im[GBInt].sprite = Sprites[2];
                break;
            case 4:
                Im[GBInt].color = new Color(1f, 1f, 1f, 1f);
                Im[GBInt].sprite = Sprites[3];
                break;
            case 5:
                Im[GBInt].color = new Color(1f, 1f, 1f, 1f);
                Im[GBInt].sprite = Sprites[4];
                break;
        }

        if (GimmickStatus[0] == GimmickAnswer[0] && GimmickStatus[1] == GimmickAnswer[1] && GimmickStatus[2] == GimmickAnswer[2] && GimmickStatus[3] == GimmickAnswer[3])
        {
            _GameMgr.GimmickClear(15);
        }
    }
}
