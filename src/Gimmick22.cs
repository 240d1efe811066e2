/*
 * Plays two scripted image effects with coroutines. The longer sequence locks input on
 * GameMgrHoikuen, raises and hides OBJ_BikkuriImage, crossfades four stacked panels from the first
 * to the last, then unlocks input. The shorter one fades a single image in and back out, and
 * ignores calls while it is running. Start caches the Image and RectTransform components that both
 * coroutines write to, so it must run before either public method is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gimmick22 : MonoBehaviour
{
    /// <summary>
    /// Needs at least four entries, because Start and the crossfade read indices 0 to 3.
    /// </summary>
    [SerializeField] private List<GameObject> OBJ_ImagePanels;
    [SerializeField] private GameObject OBJ_hiyokoImage;
    [SerializeField] private GameObject OBJ_BikkuriImage;
    /// <summary>
    /// Fixed at four to match the crossfade, which reads panel i+1 for i up to 2.
    /// </summary>
    Image[] Im_ImagePanel = new Image[4];
    Image Im_hiyokoImage;


    RectTransform RT_BikkuriImage;
    GameMgrHoikuen _GameMgrHoikuen;
    void Start()
    {
        for (int i = 0; i < 4; i++)
        {
            Im_ImagePanel[i] = OBJ_ImagePanels[i].GetComponent<Image>();
            _GameMgrHoikuen = GetComponent<GameMgrHoikuen>();
        }
        Im_hiyokoImage = OBJ_hiyokoImage.GetComponent<Image>();
        RT_BikkuriImage = OBJ_BikkuriImage.GetComponent<RectTransform>();
    }

    public void HiyokoAnimation()
    {
        StartCoroutine(IE_HiyokoAnimation());
    }

    IEnumerator IE_HiyokoAnimation()
    {
        // Blocks player input on the manager until the last lines of the coroutine clear it again.
        _GameMgrHoikuen.UnControlable = true;
        OBJ_BikkuriImage.SetActive(true);

        Sound.PlaySe("bikkuri", channel: 8);


        // Eleven steps, 0.025 s apart, raise both anchors by 0.11 in total. The last step instead
        // holds for 0.55 s and then hides the image.
        for (int i = 0; i < 11; i++)
        {
            RT_BikkuriImage.anchorMin = new Vector2(RT_BikkuriImage.anchorMin.x, RT_BikkuriImage.anchorMin.y + 0.01f);
            RT_BikkuriImage.anchorMax = new Vector2(RT_BikkuriImage.anchorMax.x, RT_BikkuriImage.anchorMax.y + 0.01f);
            if(i==10)
            {
                yield return new WaitForSeconds(0.55f);
                OBJ_BikkuriImage.SetActive(false);
            }
            else{ yield return new WaitForSeconds(0.025f); }

        }

        // Panel 0 is not activated here. Panels 1 to 3 must be active before their alpha fades in.
        OBJ_ImagePanels[1].SetActive(true);
        OBJ_ImagePanels[2].SetActive(true);
        OBJ_ImagePanels[3].SetActive(true);
        
        // Each pass fades panel i out and panel i+1 in over six 0.1 s steps, then rests 0.5 s.
        // Alpha runs 1, 0.8 … 0 against 0, 0.2 … 1, so panel 3 ends fully shown.
        for (int i = 0; i < 3; i++)
        {
            Sound.PlaySe("ChickCrying", channel: 5);
            for (int j = 0; j < 6; j++)
            {
                Im_ImagePanel[i].color = new Color(1, 1, 1, 1 - j * 0.2f);
                Im_ImagePanel[i + 1].color = new Color(1, 1, 1, j * 0.2f);
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.5f);
        }
        // Leaves only panel 3 active, which is the end state of the chain.
        OBJ_ImagePanels[0].SetActive(false);
        OBJ_ImagePanels[1].SetActive(false);
        OBJ_ImagePanels[2].SetActive(false);

        _GameMgrHoikuen.UnControlable = false;
        yield break;
    }

    /// <summary>
    /// Set for the whole fade, so HiyokoImage drops repeat calls instead of starting overlapping
    /// fades.
    /// </summary>
    bool HiyokoImaging = false;

    public void HiyokoImage()
    {
        if(HiyokoImaging){return;}
        StartCoroutine(IE_HiyokoImage());
    }

    IEnumerator IE_HiyokoImage()
    {
        HiyokoImaging = true;
        Sound.PlaySe("ChickCrying", channel: 5);

        // Alpha goes 0, 0.1 … 1.0 over eleven 0.05 s steps, holds for 1 s, then mirrors back down.
        // The whole fade takes about 2.1 s.
        for (int j = 0; j < 11; j++)
        {
            Im_hiyokoImage.color = new Color(1, 1, 1, j * 0.1f);
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(1f);

        for (int j = 0; j < 11; j++)
        {
            Im_hiyokoImage.color = new Color(1, 1, 1, 1 - j * 0.1f);
            yield return new WaitForSeconds(0.05f);
        }
        HiyokoImaging = false;
    }
}
