/*
 * Slides a menu panel in and out with an easing loop and routes the menu's buttons.
 * MenuAnimationPlaying is set while either slide runs, and every public method returns early while
 * it is set, so no button acts mid-slide. Closing hides MenuWindow at once and, when the slide
 * ends, also hides the licences and quit panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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
        _GameMgrHoikuen = GetComponent<GameMgrHoikuen>();
    }
    
        void Update()
    {
        
    }

    bool MenuAnimationPlaying=false;
    public void MenuOpen()
    {
        if(MenuAnimationPlaying)
        {return;}

        MenuWindow.SetActive(true);
        StartCoroutine(IE_MenuOpen());
    }

    IEnumerator IE_MenuOpen()
    {

        MenuAnimationPlaying=true;

        // Each step moves nowPos 70% of the way toward the goal, floored: 500 → 224 → 141 → 116.
        // The loop then offsets it by 65% of the screen width.
        int StartPos=500;
        int GoalPos=106;
        float speed=0.3f;

        int nowPos=StartPos;
        // The start position is placed without the screen-width offset that every loop step adds.
        RT.position = new Vector2(nowPos, RT.position.y);


        // Continuing the trace above, the last two steps give 109 and then 106, so the panel lands
        // exactly on GoalPos.
        for (int i = 0; i < 5; i++)
        {

            nowPos=Mathf.FloorToInt(nowPos*speed + GoalPos*(1-speed));
            RT.position = new Vector2(nowPos + Screen.width*0.65f, RT.position.y);

        yield return new WaitForSeconds(0.05f);
        }
    MenuAnimationPlaying=false;
    }

    public void MenuClose()
    {
        if(MenuAnimationPlaying)
        {return;}

        // The coroutine's first part sets MenuAnimationPlaying and runs before StartCoroutine
        // returns, so the guard holds from this call on.
        StartCoroutine(IE_MenuClose());
        MenuWindow.SetActive(false);
    }


    IEnumerator IE_MenuClose()
    {
        int StartPos=106;
        int GoalPos=500;
        float speed=0.3f;

        int nowPos=StartPos;

        MenuAnimationPlaying=true;

        for (int i = 0; i < 5; i++)
        {

            // Easing toward 500 with flooring gives 381, 464, 489, 496 and 498, so nowPos never
            // reaches GoalPos. Each step adds twice the screen width.
            nowPos=Mathf.FloorToInt(nowPos*speed + GoalPos*(1-speed));
            RT.position = new Vector2(nowPos + Screen.width*2, RT.position.y);

            yield return new WaitForSeconds(0.05f);
        }

        // Closed only after the slide, so both sub-panels are hidden the next time the menu opens.
        LicencesPanel.SetActive(false);
        quitPanel.SetActive(false);
        MenuAnimationPlaying=false;
    }

    public void LicencesButton()
    {
        if(MenuAnimationPlaying)
        {return;}

        LicencesPanel.SetActive(true);

    }

    public void TitleButton()
    {
        if(MenuAnimationPlaying)
        {return;}

        // Hands the return to the title over to GameMgrHoikuen.
        _GameMgrHoikuen.Back_Title();
    }


    public void QuitPanelButton()
    {
        if(MenuAnimationPlaying)
        {return;}

        quitPanel.SetActive(true);
    }

}
