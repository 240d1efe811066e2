/*
 * Runs a button-order puzzle: the values of the last six presses are kept in press order. When
 * they equal the stored sequence, the GameMgrHoikuen on this object is told puzzle 8 is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gimmick08 : MonoBehaviour
{
    [SerializeField] private int GimmickStatusMax = 2;
    int AnswerNum = 6; //回答の数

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
        GimmickAnswer[2] = 1;
        GimmickAnswer[3] = 0;
        GimmickAnswer[4] = 1;
        GimmickAnswer[5] = 0;

        // Starts every slot at -1, a value absent from the answers, so no match can occur before
        // six presses.
        for (int i = 0; i < AnswerNum; i++) { GimmickStatus[i] = -1; }
    }

    // Update is called once per frame
    void Update()
    {}

    public void GimmickButton(int GBInt)
    {
        Sound.PlaySe("ButtonPushed", 7);

        // Shifts the window left, dropping the oldest press; pressing 0,1,1,0,1,0 in that order
        // leaves exactly the answer in slots 0 to 5.
        for (int i = 0; i < AnswerNum - 1; i++) { GimmickStatus[i] = GimmickStatus[i + 1]; }

        GimmickStatus[AnswerNum - 1] = GBInt;

        Debug.Log(GimmickStatus[0].ToString() + GimmickStatus[1].ToString() + GimmickStatus[2].ToString() + GimmickStatus[3].ToString() + GimmickStatus[4].ToString() + GimmickStatus[5].ToString());

        if (GimmickStatus[0] == GimmickAnswer[0] && GimmickStatus[1] == GimmickAnswer[1] && GimmickStatus[2] == GimmickAnswer[2]
            && GimmickStatus[3] == GimmickAnswer[3] && GimmickStatus[4] == GimmickAnswer[4] && GimmickStatus[5] == GimmickAnswer[5])
        {
            _GameMgr.GimmickClear(8);
        }
    }
}
