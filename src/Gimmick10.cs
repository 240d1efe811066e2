/*
 * Runs an eight-cell color puzzle: each press cycles one cell through three states, each shown as
 * a tint on that cell's Image. When all eight states equal the stored answers, the GameMgrHoikuen
 * on this object is told puzzle 10 is cleared. Start builds the arrays and caches the Images, so
 * it must run before any press.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gimmick10 : MonoBehaviour
{
    [SerializeField] private List<GameObject> OBJ_Gimmicks;
    /// <summary>
    /// Three states: 0 fully transparent, 1 translucent blue, 2 translucent red; a larger value
    /// would give states with no color case.
    /// </summary>
    [SerializeField] private int GimmickStatusMax = 3;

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

        // The clear check reads indices 0 to 7, so OBJ_Gimmicks needs at least eight entries.
        GimmickAnswer[0] = 1;
        GimmickAnswer[1] = 2;
        GimmickAnswer[2] = 2;
        GimmickAnswer[3] = 1;
        GimmickAnswer[4] = 1;
        GimmickAnswer[5] = 2;
        GimmickAnswer[6] = 1;
        GimmickAnswer[7] = 2;

        for (int i = 0; i < GimmickNum; i++) { GimmickStatus[i] = 0; }

        for (int i = 0; i < GimmickNum; i++)
        {
            Im[i] = OBJ_Gimmicks[i].GetComponent<Image>();
            // Every status is 0 here, so each cell starts fully transparent.
            switch (GimmickStatus[i])
            {
                case 0:
                    Im[i].color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                    break;
                case 1:
                    Im[i].color = new Color(0.5f, 0.5f, 1f, 0.6f);
                    break;
                case 2:
                    Im[i].color = new Color(1.0f, 0.5f, 0.5f, 0.6f);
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

        // Wraps with modulo: a cell at 2 goes to (2 + 1) % 3 = 0 and turns transparent again.
        GimmickStatus[GBInt] = (GimmickStatus[GBInt] + 1) % GimmickStatusMax;

        switch (GimmickStatus[GBInt])
        {
            case 0:
                Im[GBInt].color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                break;
            case 1:
                Im[GBInt].color = new Color(0.5f, 0.5f, 1f, 0.6f);
                break;
            case 2:
                Im[GBInt].color = new Color(1.0f, 0.5f, 0.5f, 0.6f);
                break;
        }

        if (GimmickStatus[0] == GimmickAnswer[0] && GimmickStatus[1] == GimmickAnswer[1] && GimmickStatus[2] == GimmickAnswer[2]
            && GimmickStatus[3] == GimmickAnswer[3] && GimmickStatus[4] == GimmickAnswer[4] && GimmickStatus[5] == GimmickAnswer[5]
            && GimmickStatus[6] == GimmickAnswer[6] && GimmickStatus[7] == GimmickAnswer[7])
        {
            _GameMgr.GimmickClear(10);
        }
    }
}
