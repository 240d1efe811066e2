using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slides the menu panel in and out. The other buttons are ignored while a slide runs.
/// </summary>
public class MenuControler : MonoBehaviour
{
    [SerializeField] private GameObject MenuWindow;
    [SerializeField] private GameObject MenuPanel;

    [SerializeField] private GameObject LicencesPanel;
    [SerializeField] private GameObject quitPanel;
    RectTransform RT;
    GameMgrHoikuen _GameMgrHoikuen;

    void Start()
    {
        RT = MenuPanel.GetComponent<RectTransform>();
        // GameMgrHoikuen has to sit on this same GameObject.
        _GameMgrHoikuen = GetComponent<GameMgrHoikuen>();
    }
    
        void Update()
    {
        
    }

    bool MenuAnimetionPlaying=false;
    public void MenuOpen()
    {
        if(MenuAnimetionPlaying)
        {return;}

        MenuWindow.SetActive(true);
        StartCoroutine(IE_MenuOpen());
    }

    IEnumerator IE_MenuOpen()
    {

        MenuAnimetionPlaying=true;

        // Each step moves nowPas 70% of the way toward the goal, floored: 500 → 224 → 141 → 116.
        // The loop then offsets it by 65% of the screen width.
        int StartPas=500;
        int GoalPas=106;
        float speed=0.3f;

        int nowPas=StartPas;
        RT.position = new Vector2(nowPas, RT.position.y);


        for (int i = 0; i < 5; i++)
        {

            nowPas=Mathf.FloorToInt(nowPas*speed + GoalPas*(1-speed));
            RT.position = new Vector2(nowPas + Screen.width*0.65f, RT.position.y);

        yield return new WaitForSeconds(0.05f);
        }
    MenuAnimetionPlaying=false;
    }

    public void MenuClose()
    {
        if(MenuAnimetionPlaying)
        {return;}

        // MenuWindow is hidden at once, but the coroutine keeps running on this object. It then
        // closes the licence and quit panels and releases the lock.
        StartCoroutine(IE_MenuClose());
        MenuWindow.SetActive(false);
    }


    IEnumerator IE_MenuClose()
    {
        int StartPas=106;
        int GoalPas=500;
        float speed=0.3f;

        int nowPas=StartPas;

        MenuAnimetionPlaying=true;

        for (int i = 0; i < 5; i++)
        {

            // Eases toward 500: 106 → 381 → 464 → 489, offset by twice the screen width.
            nowPas=Mathf.FloorToInt(nowPas*speed + GoalPas*(1-speed));
            RT.position = new Vector2(nowPas + Screen.width*2, RT.position.y);

            yield return new WaitForSeconds(0.05f);
        }

        LicencesPanel.SetActive(false);
        quitPanel.SetActive(false);
        MenuAnimetionPlaying=false;
    }

    public void LicencesButton()
    {
        if(MenuAnimetionPlaying)
        {return;}

        LicencesPanel.SetActive(true);

    }

    public void TitleButton()
    {
        if(MenuAnimetionPlaying)
        {return;}

        _GameMgrHoikuen.Back_Title();
    }


    public void QuitPanelButton()
    {
        if(MenuAnimetionPlaying)
        {return;}

        quitPanel.SetActive(true);
    }

}
