/*
 * Runs a four-target find game and ends the run once all four are found. MiniGameStart shows the
 * game panels, hides others and sets item 6 to Usable2 through GameMgrHoikuen. MGDiscover marks a
 * target once with a marker image and a sound, then calls EndingOpen if every flag is set. Target
 * 3 counts only while item 6 is Usable2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniGame : MonoBehaviour
{
    [SerializeField] private List<GameObject> MiniGamePanel;
    [SerializeField] private List<GameObject> VanishGamePanel;
    [SerializeField] private List<GameObject> ImageMaru;

    GameMgrHoikuen _GameMgrHoikuen;
    void Start()
    {
        _GameMgrHoikuen = GetComponent<GameMgrHoikuen>();
        // MiniGameFlag is public and serialized, so this reset overrides any values set in the
        // Inspector.
        for (int i = 0; i < MiniGameFlag.Length; i++)
        {
            MiniGameFlag[i] = false;
        }
        
    }

    /// <summary>
    /// One flag per target index 0 to 3, and ImageMaru needs an entry for each.
    /// </summary>
    public bool[] MiniGameFlag = new bool[4];

    public void MiniGameStart()
    {
        // Uses indices up to 5 of MiniGamePanel and up to 3 of VanishGamePanel. Index 3 of the
        // first list and index 1 of the second are left alone.
        MiniGamePanel[0].SetActive(true);
        MiniGamePanel[1].SetActive(true);

        VanishGamePanel[0].SetActive(false);
        VanishGamePanel[2].SetActive(false);
        VanishGamePanel[3].SetActive(false);

        MiniGamePanel[2].SetActive(true);
        _GameMgrHoikuen.ItemStatusChange(6,GameMgrHoikuen.ItemStatus.Usable2);

        MiniGamePanel[4].SetActive(true);
        MiniGamePanel[5].SetActive(true);
    }

    public void MGDiscover(int MGInt)
    {
        switch(MGInt)
        {
            case 0:{
                // The flag makes a repeat find silent and leaves the marker as it is.
                if(MiniGameFlag[0]==false)
                {
                ImageMaru[0].SetActive(true);
                MiniGameFlag[0]=true;
                    Sound.PlaySe("pinpon",channel:-1);
            }
            }break;
            case 1:{
                if(MiniGameFlag[1]==false)
                {
                ImageMaru[1].SetActive(true);
                MiniGameFlag[1]=true;
                    Sound.PlaySe("pinpon",channel:-1);
            }
            }break;
            case 2:{
                if(MiniGameFlag[2]==false)
                {
                ImageMaru[2].SetActive(true);
                MiniGameFlag[2]=true;
                    Sound.PlaySe("pinpon",channel:-1);
            }
            }break;

            case 3:{
                if(_GameMgrHoikuen.Items[6]==GameMgrHoikuen.ItemStatus.Usable2 && MiniGameFlag[3]==false)
                {
                ImageMaru[3].SetActive(true);
                MiniGameFlag[3]=true;
                Sound.PlaySe("pinpon",channel:-1);
            }}break;
        
        }
        // Runs for any MGInt, including repeats and values outside 0 to 3. Once all four flags are
        // set, every call invokes EndingOpen again.
        bool CheckCleared = true;
        for (int i = 0; i < MiniGameFlag.Length; i++)
        {
            if(!MiniGameFlag[i])
            {CheckCleared=false;}
        }

        if(CheckCleared)
        {
            _GameMgrHoikuen.EndingOpen();
        }
    }

}
