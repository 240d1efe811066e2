/*
 * Runs a four-slot picture puzzle: each press cycles one slot through five states, state 0 hiding
 * it and states 1 to 4 showing a sprite. When all four states equal the stored answers, the
 * GameMgrHoikuen on this object is told puzzle 18 is cleared. Start must run before any press,
 * since it builds the arrays GimmickButton uses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Gimmick18 : MonoBehaviour
{
    [SerializeField] private List<GameObject> OBJ_Gimmicks;
    /// <summary>
    /// Five states: 0 is empty and 1 to 4 show Sprites[status - 1], so Sprites needs at least four
    /// entries.
    /// </summary>
    [SerializeField] private int GimmickStatusMax = 5;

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

        // Answers 1, 2, 4, 3 require Sprites[0], Sprites[1], Sprites[3] and Sprites[2] in slots 0
        // to 3; OBJ_Gimmicks needs at least four entries.
        GimmickAnswer[0] = 1;
        GimmickAnswer[1] = 2;
        GimmickAnswer[2] = 4;
        GimmickAnswer[3] = 3;

        for (int i = 0; i < GimmickNum; i++) { GimmickStatus[i] = 0; }

        for (int i = 0; i < GimmickNum; i++)
        {
            Im[i] = OBJ_Gimmicks[i].GetComponent<Image>();
            // Statuses are all 0 here, so every slot starts hidden and the opaque cases are not
            // reached.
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
            }
        }
    }

    // Update is called once per frame
    void Update()
    {}

    public void GimmickButton(int GBInt)
    {
        Sound.PlaySe("ButtonPushed", 7);

        // Wraps with modulo: a slot at 4 goes to (4 + 1) % 5 = 0.
        GimmickStatus[GBInt] = (GimmickStatus[GBInt] + 1) % GimmickStatusMax;

        switch (GimmickStatus[GBInt])
        {
            case 0:
                Im[GBInt].color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                break;
            case 1:
                // Shown sprites get alpha 0.7 on a press, so they stay slightly see-through.
                Im[GBInt].color = new Color(1f, 1f, 1f, 0.7f);
                Im[GBInt].sprite = Sprites[0];
                break;
            case 2:
                Im[GBInt].color = new Color(1f, 1f, 1f, 0.7f);
                Im[GBInt].sprite = Sprites[1];
                break;
            case 3:
                Im[GBInt].color = new Color(1f, 1f, 1f, 0.7f);
                Im[GBInt].sprite = Sprites[2];
                break;
            case 4:
                Im[GBInt].color = new Color(1f, 1f, 1f, 0.7f);
                Im[GBInt].sprite = Sprites[3];
                break;
        }

        if (GimmickStatus[0] == GimmickAnswer[0] && GimmickStatus[1] == GimmickAnswer[1] && GimmickStatus[2] == GimmickAnswer[2] && GimmickStatus[3] == GimmickAnswer[3])
        {
            _GameMgr.GimmickClear(18);
        }
    }
}
