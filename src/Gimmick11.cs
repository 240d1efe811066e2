/*
 * Runs a button-order puzzle: the values of the last five presses are kept in press order.
 * Matching the stored sequence tells the GameMgrHoikuen on this object that puzzle 11 is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gimmick11 : MonoBehaviour
{
    [SerializeField] private int GimmickStatusMax = 2;
    int AnswerNum = 5; //回答の数

    GameMgrHoikuen _GameMgr;

    int[] GimmickStatus;
    int[] GimmickAnswer;

    // Start is called before the first frame update
    void Start()
    {
        _GameMgr = GetComponent<GameMgrHoikuen>();

        GimmickStatus = new int[AnswerNum];
        GimmickAnswer = new int[AnswerNum];

        GimmickAnswer[0] = 0;
        GimmickAnswer[1] = 1;
        GimmickAnswer[2] = 4;
        GimmickAnswer[3] = 7;
        GimmickAnswer[4] = 8;

        // The -1 start value appears in no answer, so at least five presses are needed before a
        // match.
        for (int i = 0; i < AnswerNum; i++) { GimmickStatus[i] = -1; }
    }

    // Update is called once per frame
    void Update()
    {}

    public void GimmickButton(int GBInt)
    {
        Sound.PlaySe("ButtonPushed", 7);

        // Drops the oldest press and appends GBInt; pressing 0,1,4,7,8 in order fills slots 0 to 4
        // with the answer.
        for(int i = 0; i < AnswerNum-1; i++) { GimmickStatus[i] = GimmickStatus[i + 1]; }

        GimmickStatus[AnswerNum - 1] = GBInt;

        Debug.Log(GimmickStatus[0].ToString() + GimmickStatus[1].ToString() + GimmickStatus[2].ToString() + GimmickStatus[3].ToString() + GimmickStatus[4].ToString());

        if (GimmickStatus[0] == GimmickAnswer[0] && GimmickStatus[1] == GimmickAnswer[1] && GimmickStatus[2] == GimmickAnswer[2]
            && GimmickStatus[3] == GimmickAnswer[3] && GimmickStatus[4] == GimmickAnswer[4])
        {
            _GameMgr.GimmickClear(11);
        }
    }
}
