/*
 * Runs a four-dial rotation puzzle: each press turns one object a further -45 degrees about the z
 * axis. When all four dial positions equal the stored answers, the GameMgrHoikuen on this object
 * is told puzzle 14 is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gimmick14 : MonoBehaviour
{
    [SerializeField] private List<GameObject> OBJ_Gimmicks;
    /// <summary>
    /// Eight positions of 45 degrees make one full turn, so position 7 sits at -315 degrees and the
    /// next press returns to 0.
    /// </summary>
    [SerializeField] private int GimmickStatusMax = 8;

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
        GimmickAnswer[0] = 0;
        GimmickAnswer[1] = 3;
        GimmickAnswer[2] = 2;
        GimmickAnswer[3] = 7;

        for (int i = 0; i < GimmickNum; i++) { GimmickStatus[i] = 0; }

        for (int i = 0; i < GimmickNum; i++) {
            TS[i] = OBJ_Gimmicks[i].GetComponent<Transform>();
            TS[i].localEulerAngles = new Vector3(0, 0, -45 * GimmickStatus[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {}

    public void GimmickButton(int GBInt)
    {
        Sound.PlaySe("ButtonPushed", 7);

        GimmickStatus[GBInt] = (GimmickStatus[GBInt] + 1) % GimmickStatusMax;

        Debug.Log(GimmickStatus[0].ToString() + GimmickStatus[1].ToString() + GimmickStatus[2].ToString() + GimmickStatus[3].ToString());

        // Sets the angle from the status rather than adding to it, e.g. status 3 gives -135
        // degrees.
        TS[GBInt].localEulerAngles = new Vector3(0, 0, -45 * GimmickStatus[GBInt]);

        if (GimmickStatus[0] == GimmickAnswer[0] && GimmickStatus[1] == GimmickAnswer[1] && GimmickStatus[2] == GimmickAnswer[2] && GimmickStatus[3] == GimmickAnswer[3])
        {
            _GameMgr.GimmickClear(14);
        }
    }

}
