/*
 * Runs a three-counter number puzzle: each press advances one counter and shows it in that
 * object's Text. When all three equal the stored answers, the GameMgrHoikuen on this object is
 * told puzzle 20 is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gimmick20 : MonoBehaviour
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

        // The check reads indices 0 to 2, so OBJ_Gimmicks needs at least three entries.
        GimmickAnswer[0] = 2;
        GimmickAnswer[1] = 7;
        GimmickAnswer[2] = 3;

        for (int i = 0; i < GimmickNum; i++) { GimmickStatus[i] = 0; }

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

        // Counts 0 to GimmickStatusMax inclusive, ten values with the default 9: a counter at 9
        // goes to 0 and shows "0", while at start it shows nothing.
        if (GimmickStatus[GBInt] < GimmickStatusMax)
        {
            GimmickStatus[GBInt]++;
        }else
        {
            GimmickStatus[GBInt] = 0;
        }

        Tx[GBInt].text = GimmickStatus[GBInt].ToString();

        if (GimmickStatus[0] == GimmickAnswer[0] && GimmickStatus[1] == GimmickAnswer[1] && GimmickStatus[2] == GimmickAnswer[2])
        {
            _GameMgr.GimmickClear(20);
        }
    }
}
