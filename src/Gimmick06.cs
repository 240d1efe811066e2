/*
 * Runs a four-piece size puzzle: each button press cycles one object's status and rescales that
 * object. When all four statuses equal the stored answers, the GameMgrHoikuen on this same object
 * is told puzzle 6 is cleared. Start builds the arrays and caches each Transform, and
 * GimmickButton reads and writes them, so Start must run before any press.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gimmick06 : MonoBehaviour
{
    [SerializeField] private List<GameObject> OBJ_Gimmicks;
    /// <summary>
    /// States per object; a status wraps to 0 after GimmickStatusMax - 1, and only states 0 to 3
    /// have a scale in the switches.
    /// </summary>
    [SerializeField] private int GimmickStatusMax = 4;

    GameMgrHoikuen _GameMgr;

    int[] GimmickStatus;
    int[] GimmickAnswer;
    Transform[] TS;
    int GimmickNum;

    // Start is called before the first frame update
    void Start()
    {
        _GameMgr = GetComponent<GameMgrHoikuen>();
        GimmickNum = OBJ_Gimmicks.Count;

        GimmickStatus = new int[GimmickNum];
        GimmickAnswer = new int[GimmickNum];
        TS = new Transform[GimmickNum];

        // The clear check reads indices 0 to 3, so OBJ_Gimmicks needs at least four entries.
        GimmickAnswer[0] = 1;
        GimmickAnswer[1] = 2;
        GimmickAnswer[2] = 0;
        GimmickAnswer[3] = 3;

        for (int i = 0; i < GimmickNum; i++) { GimmickStatus[i] = 0; }

        for (int i = 0; i < GimmickNum; i++)
        {
            TS[i] = OBJ_Gimmicks[i].GetComponent<Transform>();
            switch (GimmickStatus[i])
            {
                case 0: TS[i].localScale = new Vector2(0.4f,0.4f); break;
                case 1: TS[i].localScale = new Vector2(0.6f,0.6f); break;
                case 2: TS[i].localScale = new Vector2(0.8f,0.8f); break;
                case 3: TS[i].localScale = new Vector2(1f,1f); break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {}

    public void GimmickButton(int GBInt)
    {
        // Modulo wrap, e.g. status 3 becomes (3 + 1) % 4 = 0, shrinking the object back to 0.4.
        GimmickStatus[GBInt] = (GimmickStatus[GBInt] + 1) % GimmickStatusMax;

        Sound.PlaySe("ButtonPushed", 7);

        switch (GimmickStatus[GBInt])
        {
            case 0: TS[GBInt].localScale = new Vector2(0.4f,0.4f); break;
            case 1: TS[GBInt].localScale = new Vector2(0.6f,0.6f); break;
            case 2: TS[GBInt].localScale = new Vector2(0.8f,0.8f); break;
            case 3: TS[GBInt].localScale = new Vector2(1f,1f); break;
        }

        if (GimmickStatus[0] == GimmickAnswer[0] && GimmickStatus[1] == GimmickAnswer[1] && GimmickStatus[2] == GimmickAnswer[2] && GimmickStatus[3] == GimmickAnswer[3])
        {
            _GameMgr.GimmickClear(6);
        }
    }
}
