/*
 * Pages through a list of manual panels one button press at a time. The first press grows panel 0
 * in, each later press swaps to the next panel, and the press after the last panel hides
 * OBJ_MotherWindow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManualWindow : MonoBehaviour
{
    [SerializeField] private GameObject OBJ_MotherWindow;
    [SerializeField] private List<GameObject> OBJ_ManualPanel;

    int ManualPage=0;
    int MaxManualPage;
    RectTransform RT_ManualPage0;

    bool ManualAnimating=false;

    /// <summary>
    /// Awake runs when the object is first activated, so the count and transform are set before
    /// MessageWindow activates this object and calls ManualButtoned straight after.
    /// </summary>
    void Awake()
    {
        MaxManualPage = OBJ_ManualPanel.Count;
        RT_ManualPage0= OBJ_ManualPanel[0].GetComponent<RectTransform>();
    }

    public void ManualButtoned()
    {
        if (ManualAnimating)
        {return;}

        if(ManualPage==0)
        {
            // The coroutine runs up to its first yield inside StartCoroutine, so it reads
            // ManualPage as 0 before the increment below.
            StartCoroutine(IE_ManualFirst());

            ManualPage++;
            return;
        }

        if(ManualPage==MaxManualPage)
        {
            OBJ_MotherWindow.SetActive(false);
            return;
        }

        // With three panels, press 2 swaps 0 for 1, press 3 swaps 1 for 2, and press 4 reaches the
        // close branch.
        OBJ_ManualPanel[ManualPage-1].SetActive(false);
        OBJ_ManualPanel[ManualPage  ].SetActive(true);
        ManualPage++;
    }

    IEnumerator IE_ManualFirst()
    {
            OBJ_ManualPanel[ManualPage].SetActive(true);
            ManualAnimating = true;
            // Scale goes 0.2, 0.4 … 1.0 over five 0.02 s steps, and presses during it are dropped.
            for (int i = 1; i < 6; i++)
            {
                RT_ManualPage0.localScale=new Vector2(i*0.2f,i*0.2f);
            yield return new WaitForSeconds(0.02f);
                }
            ManualAnimating = false;
    }
  
  
}
