/*
 * Shows a sequence of texts on a tinted panel, one step per tap. The first tap fades the panel and
 * text 0 in, and each middle tap fades the current text out and the next one in. The tap after the
 * last text fades everything out, opens the manual window on its first page and hides this window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageWindow : MonoBehaviour
{
    [SerializeField] private GameObject OBJ_MotherWindow;

    [SerializeField] private GameObject OBJ_MessagePanel;
    [SerializeField] private List<GameObject> OBJ_Texts;

    [SerializeField] private GameObject OBJ_ManualWindow;
    Image Im_MessagePanel;
    Text[] Tx_Text;
    ManualWindow _ManualWindow;
    void Start()
    {
        // One Text per entry in OBJ_Texts, and that count also sets MaxTextPage.
        Tx_Text = new Text[OBJ_Texts.Count];

        Im_MessagePanel = OBJ_MessagePanel.GetComponent<Image>();
        for (int i = 0; i < OBJ_Texts.Count; i++)
        {
            Tx_Text[i] = OBJ_Texts[i].GetComponent<Text>();
        }
        MaxTextPage = OBJ_Texts.Count;
        _ManualWindow = OBJ_ManualWindow.GetComponent<ManualWindow>();
    }

    /// <summary>
    /// TextPage counts the texts shown so far. It advances only when a fade ends, and
    /// MessageAnimating drops taps made during a fade.
    /// </summary>
    int TextPage = 0;
    int MaxTextPage;
    bool MessageAnimating = false;
    public void MessageButtoned()
    {
        if (MessageAnimating)
        { return; }

        // Example with three texts: taps 1 to 3 show texts 0, 1 and 2 (TextPage becomes 1, 2, 3).
        // Tap 4 takes the last branch because TextPage now equals MaxTextPage.
        if (TextPage == 0)
        {
            StartCoroutine(IE_MessageFirst());
            return;
        }

        if (TextPage == MaxTextPage)
        {
            StartCoroutine(IE_MessageLast());
            return;

        }

        StartCoroutine(IE_Message());
    }


    IEnumerator IE_MessageFirst()
    {
        MessageAnimating = true;
        for (int i = 1; i < 11; i++)
        {
            // Panel alpha ends at 10 × 0.06 = 0.6 while the text reaches 1. IE_MessageLast starts
            // its fade from that 0.6.
            Im_MessagePanel.color = new Color(0.7f, 1, 1, i * 0.06f);
            Tx_Text[0].color = new Color(0, 0, 0, i * 0.1f);
            yield return new WaitForSeconds(0.05f);
        }
        MessageAnimating = false;
        TextPage++;
    }

    IEnumerator IE_Message()
    {
        MessageAnimating = true;
        for (int i = 1; i < 11; i++)
        {
            // The outgoing text stays active at alpha 0; only the incoming text gets activated.
            Tx_Text[TextPage - 1].color = new Color(0, 0, 0, 1 - i * 0.1f);
            yield return new WaitForSeconds(0.05f);
        }
        // Activated before its fade so the alpha changes are visible.
        OBJ_Texts[TextPage].SetActive(true);

        for (int i = 1; i < 11; i++)
        {
            Tx_Text[TextPage].color = new Color(0, 0, 0, i * 0.1f);
            yield return new WaitForSeconds(0.05f);
        }
        MessageAnimating = false;
        TextPage++;

    }

    IEnumerator IE_MessageLast()
    {
        MessageAnimating = true;

        for (int i = 1; i < 11; i++)
        {
            // Over ten 0.05 s steps, panel alpha goes from 0.54 down to 0 and the last text fades
            // out.
            Im_MessagePanel.color = new Color(0.7f, 1, 1, 0.6f - i * 0.06f);
            Tx_Text[TextPage - 1].color = new Color(0, 0, 0, 1 - i * 0.1f);
            yield return new WaitForSeconds(0.05f);
        }
        MessageAnimating = false;

        // StartCoroutine fails on an inactive object, so the manual object is activated before
        // ManualButtoned starts its first-page animation. This window is hidden only afterwards.
        OBJ_ManualWindow.SetActive(true);
        _ManualWindow.ManualButtoned();
        OBJ_MotherWindow.SetActive(false);

        yield break;

    }
}
