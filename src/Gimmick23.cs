/*
 * Flashes the OBJ_LeftEye and OBJ_RightEye images in a fixed order of six tinted fades.
 * RobotAnimation starts the sequence only when none is running, which is tracked by this class's
 * own Uncontrol flag. Between flashes the sequence stops early once GameMgrHoikuen.SceneInt is no
 * longer 23.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gimmick23 : MonoBehaviour
{
    [SerializeField] private GameObject OBJ_LeftEye;
    [SerializeField] private GameObject OBJ_RightEye;
    Image Im_LeftEye;
    Image Im_RightEye;
    /// <summary>
    /// True while the sequence runs. Every exit path resets it, including each early stop.
    /// </summary>
    bool Uncontrol = false;

    [SerializeField] private GameObject OBJ_GameMgr;
    GameMgrHoikuen _GameMgrHoikuen;

    void Start()
    {
        _GameMgrHoikuen = OBJ_GameMgr.GetComponent<GameMgrHoikuen>();
        Im_LeftEye = OBJ_LeftEye.GetComponent<Image>();
        Im_RightEye = OBJ_RightEye.GetComponent<Image>();
    }

    void Update()
    {

    }

    /// <summary>
    /// Tints with (1, 0.5, 0.5) and steps alpha 0, 0.25 … 1, holds for 0.3 s, then steps 1 … 0.
    /// Each flash takes about 0.8 s.
    /// </summary>
    IEnumerator IE_EyeFlash(Image FlashingEyeImage)
    {
        for (int i = 0; i < 5; i++)
        {
            FlashingEyeImage.color = new Color(1, 0.5f, 0.5f, i * 0.25f);
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i < 5; i++)
        {
            FlashingEyeImage.color = new Color(1, 0.5f, 0.5f, 1 - i * 0.25f);
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator IE_EyeFlashSeq()
    {
        Uncontrol = true;

        // Yielding the nested enumerator runs the whole flash before the next line.
        yield return IE_EyeFlash(Im_LeftEye);
        yield return new WaitForSeconds(0.3f);
        // Checked after each pause, so leaving scene 23 ends the sequence with the eye already
        // faded out.
        if (_GameMgrHoikuen.SceneInt != 23) { Uncontrol = false; yield break; }

        yield return IE_EyeFlash(Im_RightEye);
        yield return new WaitForSeconds(0.3f);
        if (_GameMgrHoikuen.SceneInt != 23) { Uncontrol = false; yield break; }

        yield return IE_EyeFlash(Im_RightEye);
        yield return new WaitForSeconds(0.3f);
        if (_GameMgrHoikuen.SceneInt != 23) { Uncontrol = false; yield break; }

        yield return IE_EyeFlash(Im_LeftEye);
        yield return new WaitForSeconds(0.3f);
        if (_GameMgrHoikuen.SceneInt != 23) { Uncontrol = false; yield break; }

        yield return IE_EyeFlash(Im_RightEye);
        yield return new WaitForSeconds(0.3f);
        if (_GameMgrHoikuen.SceneInt != 23) { Uncontrol = false; yield break; }

        yield return IE_EyeFlash(Im_LeftEye);

        Uncontrol = false;
    }

    public void RobotAnimation()
    {
        // A second call while Uncontrol is set is ignored.
        if(!Uncontrol)
        StartCoroutine(IE_EyeFlashSeq());
    }
}
