/*
 * Runs a four-counter number puzzle: each press advances one counter and writes its value into
 * that object's Text. When all four counters equal the stored answers, the GameMgrHoikuen on this
 * object is told puzzle 7 is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gimmick07 : MonoBehaviour
{
    [SerializeField] private List<GameObject> OBJ_Gimmicks;
    [SerializeField] private int GimmickStatusMax = 9;

    GameMgrHoikuen _GameMgr;

    int[] GimmickStatus;
    int[] GimmickAnswer;
    Text[] Tx;
    int GimmickNum;

    // Start is called before the first frame update
    void Start()
    {
        _GameMgr = GetComponent<GameMgrHoikuen>();
        GimmickNum = OBJ_Gimmicks.Count;

        GimmickStatus = new int[GimmickNum];
        GimmickAnswer = new int[GimmickNum];
        Tx = new Text[GimmickNum];

        GimmickAnswer[0] = 4;
        GimmickAnswer[1] = 8;
        GimmickAnswer[2] = 3;
        GimmickAnswer[3] = 6;

        for(int i=0;i<GimmickNum;i++) { GimmickStatus[i] = 0; }

        for (int i = 0; i < GimmickNum; i++)
        {
            Tx[i] = OBJ_Gimmicks[i].GetComponent<Text>();
            Tx[i].text = "";
        }
    }

    // Update is called once per frame
    void Update()
    {}

    public void GimmickButton(int GBInt)
    {
        Sound.PlaySe("ButtonPushed", 7);

        // Counts 1 to GimmickStatusMax, then wraps to 1, not 0: with the default 9, a counter at 9
        // shows 1 next, so 0 exists only as the blank starting state.
        if (GimmickStatus[GBInt] < GimmickStatusMax)
        {
            GimmickStatus[GBInt]++;
        }
        else
        {
            GimmickStatus[GBInt] = 1;
        }

        Tx[GBInt].text = GimmickStatus[GBInt].ToString();

        if (GimmickStatus[0] == GimmickAnswer[0] && GimmickStatus[1] == GimmickAnswer[1] && GimmickStatus[2] == GimmickAnswer[2] && GimmickStatus[3] == GimmickAnswer[3])
        {
            _GameMgr.GimmickClear(7);
        }
    }
}
