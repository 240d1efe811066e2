/*
 * Drives a point-and-click puzzle game inside one Unity scene. Numbered scene panels are shown one
 * at a time, and Buttoned routes each press by the current SceneInt to scene changes, gimmick
 * components, item use and progress flags. Progress lives in three places: Flags, the Items stage
 * array and SubSceneIntSave. ItemStatusChange and ChangingSubScene keep them in step with the
 * screen, and DataSave and DataLoad store and restore them under the SaveData key. GimmickClear
 * turns a cleared gimmick number into a flag and a sub-scene switch after a short locked delay.
 * CalcHintNum picks hints from the flags; after the ending a mini game can start, which switches
 * hint selection and stops saving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq; //リスト

/// <summary>
/// Start fetches the Gimmick and MiniGame components with GetComponent, so they must sit on this
/// same GameObject. Every serialized list and object must also be filled in the Inspector before
/// Start runs, since Start indexes them without checks.
/// </summary>
public class GameMgrHoikuen : MonoBehaviour {

    /// <summary>
    /// UnGet hides the item button. Usable1 to Usable3 show it at full colour, and Usable2 and
    /// Usable3 also swap in the sprite from SecondItemDisplay or ThirdItemDisplay. UnUsable greys
    /// the item and disables its button. The int values are what DataSave writes, so reordering
    /// them changes how existing saves load.
    /// </summary>
    public enum ItemStatus {
        UnGet = 0,
        Usable1 = 1,
        Usable2 = 2,
        Usable3 = 3,
        UnUsable = 4,
    }

    /// <summary>
    /// Index of the active entry in OBJ_ScenePanels and the key that Buttoned switches on. Only
    /// ChangingScene updates it, so set it through that method to keep panel visibility in step.
    /// </summary>
    public int SceneInt;
    /// <summary>
    /// Fixed-index progress switches shared by Buttoned, IE_GimmickClear and CalcHintNum.
    /// CalcPercent counts only entries 0 to 23, and DataLoad replaces the whole array with the
    /// saved one.
    /// </summary>
    private bool[] Flags;
    /// <summary>
    /// One panel per scene number, so index i is scene i; SubSceneIntSave is sized to this count.
    /// </summary>
    [SerializeField] private List<GameObject> OBJ_ScenePanels;
    /// <summary>
    /// Alternative states of one scene, toggled by ChangingSubScene. Each list here needs at least
    /// as many entries as the loop bound in its ChangingSubScene case, which is two or three.
    /// </summary>
    [SerializeField] private List<GameObject> OBJ_SubScene0;
    [SerializeField] private List<GameObject> OBJ_SubScene4;
    [SerializeField] private List<GameObject> OBJ_SubScene6;
    [SerializeField] private List<GameObject> OBJ_SubScene7;
    [SerializeField] private List<GameObject> OBJ_SubScene8;
    [SerializeField] private List<GameObject> OBJ_SubScene9;
    [SerializeField] private List<GameObject> OBJ_SubScene10;
    [SerializeField] private List<GameObject> OBJ_SubScene11;
    [SerializeField] private List<GameObject> OBJ_SubScene14;
    [SerializeField] private List<GameObject> OBJ_SubScene15;
    [SerializeField] private List<GameObject> OBJ_SubScene18;
    [SerializeField] private List<GameObject> OBJ_SubScene22;
    [SerializeField] private List<GameObject> OBJ_SubScene24;
    [SerializeField] private List<GameObject> OBJ_SubScene26;
    /// <summary>
    /// These four item lists are indexed by item number and must each hold at least as many entries
    /// as OBJ_ItemButtons_Image, whose count becomes ItemCount.
    /// </summary>
    [SerializeField] private List<GameObject> OBJ_ItemWindows_Panel;
    [SerializeField] private List<GameObject> OBJ_ItemWindows_Image;
    [SerializeField] private List<GameObject> OBJ_ItemButtons_Panel;
    [SerializeField] private List<GameObject> OBJ_ItemButtons_Image;
    /// <summary>
    /// Indexed by item number when an item is set to Usable2 or Usable3, so the list must reach the
    /// index of any item moved to that stage.
    /// </summary>
    [SerializeField] private List<Sprite> SecondItemDisplay;
    [SerializeField] private List<Sprite> ThirdItemDisplay;
    /// <summary>
    /// Indexed by the value CalcHintNum returns, so it needs an entry for every number that method
    /// can produce, 0 through 20; the hint, answer and cover lists below are indexed the same way
    /// in MovieForHint.
    /// </summary>
    [SerializeField] private List<GameObject> OBJ_HintWindows_Panel;
    [SerializeField] private List<GameObject> OBJ_Hints_Panel;
    [SerializeField] private List<GameObject> OBJ_Answers_Panel;
    [SerializeField] private List<GameObject> OBJ_Answers_ButtonCover;

    /// <summary>
    /// Progress bar that Hint shows outside the mini game; the _MG trio below is used instead while
    /// MiniGaming is set.
    /// </summary>
    [SerializeField] private GameObject OBJ_HintPercentPanel;
    [SerializeField] private GameObject OBJ_Im_HintPercent;
    [SerializeField] private GameObject OBJ_Tx_HintPercent;

    [SerializeField] private GameObject OBJ_HintPercentPanel_MG;
    [SerializeField] private GameObject OBJ_Im_HintPercent_MG;
    [SerializeField] private GameObject OBJ_Tx_HintPercent_MG;

    /// <summary>
    /// Shown when the ending opens and hidden again when the mini game starts.
    /// </summary>
    [SerializeField] private GameObject Brusts;
    [SerializeField] private GameObject Camera;
    [SerializeField] private GameObject OBJ_ItemSystem;
    [SerializeField] private GameObject OBJ_HintSystem;
    [SerializeField] private GameObject OBJ_FadeINOUTPanel;
    [SerializeField] private GameObject OBJ_AdmobInterstitial;
    [SerializeField] private GameObject OBJ__TitlePanel;
    [SerializeField] private GameObject OBJ_MessageWindow;
    [SerializeField] private GameObject OBJ_ManualWindow;
    [SerializeField] private GameObject OBJ_MiniGameManualWindow;
    [SerializeField] private GameObject OBJ_PanelGoToMiniGame;
    [SerializeField] private GameObject OBJ_AdMob;
    [SerializeField] private GameObject OBJ_LoadButton;
    

    /// <summary>
    /// Cached from this GameObject in Start; Buttoned forwards in-range button numbers to their
    /// GimmickButton methods.
    /// </summary>
    private Gimmick06 _Gimmick06;
    private Gimmick07 _Gimmick07;
    private Gimmick08 _Gimmick08;
    private Gimmick10 _Gimmick10;
    private Gimmick11 _Gimmick11;
    private Gimmick14 _Gimmick14;
    private Gimmick15 _Gimmick15;
    private Gimmick18 _Gimmick18;
    private Gimmick20 _Gimmick20;
    private Gimmick21 _Gimmick21;
    private Gimmick22 _Gimmick22;
    private Gimmick23 _Gimmick23;
    private Gimmick24 _Gimmick24;
    private MiniGame _MiniGame;

    /// <summary>
    /// While true, Buttoned ignores every press and Hint returns early. IE_GimmickClear and
    /// IE_OpeningPanelGoToMiniGame raise it for the length of their timed steps.
    /// </summary>
    public bool UnControlable;
    /// <summary>
    /// Buttoned tests this together with the item's stage before any item use, and ItemStatusChange
    /// resets it when an item is retired.
    /// </summary>
    private int ItemInt = -1;  //-1はアイテムウィンドウ非表示
    /// <summary>
    /// Sets the length of Flags in Start. Buttoned writes index 24, so the value must stay above
    /// that.
    /// </summary>
    private int FlagNum = 26;
    /// <summary>
    /// Start overwrites this with the count of OBJ_ItemButtons_Image, so the initial 7 matters only
    /// before Start.
    /// </summary>
    private int ItemCount = 7;
    private Text Tx_HintPercent;
    private RectTransform RT_Im_HintPercent;
    private Text Tx_HintPercent_MG;
    private RectTransform RT_Im_HintPercent_MG;
    private RectTransform RT_PanelGoToMiniGame;
    private Camera _Camera;
    private Image Im_FadeINOUT;
    private MessageWindow _MessageWindow;
    private ManualWindow _MiniGameManualWindow;
    /// <summary>
    /// First-run marker for IE_FadeIN: the extra 0.2 s hold before a fade-in happens only while
    /// this is false.
    /// </summary>
    private bool bgmPlayed;
    private AdMob_Interstitial _AdMob_Interstitial;
    private AdMob _Admob;
    /// <summary>
    /// IE_StartButton holds this for its whole start or continue sequence, so ItemStatusChange
    /// restores Usable1 items without playing the item sound.
    /// </summary>
    private bool Loading;
    /// <summary>
    /// Set once the mini game starts. From then on CalcHintNum and Hint read the mini game flags,
    /// button -106 becomes active and DataSave does nothing.
    /// </summary>
    private bool MiniGaming;
    /// <summary>
    /// Current stage per item; ItemsInt is the int copy used only for saving and loading.
    /// </summary>
    public ItemStatus[] Items;
    private int[] ItemsInt;
    private Image[] Im_ItemButton_Image;
    private Image[] Im_ItemButton_Panel;
    private Image[] Im_ItemDisplay;
    private Button[] Bt_ItemButton;
    /// <summary>
    /// Last sub-scene shown per scene number. ChangingSubScene records it and DataLoad replays it;
    /// scenes that never change sub-scene stay at 0.
    /// </summary>
    private int[] SubSceneIntSave;

    /// <summary>
    /// Builds the runtime arrays from the Inspector lists and resets every item to UnGet. It also
    /// caches components, starts the first fade-in, and shows the load button only when a save
    /// exists.
    /// </summary>
    void Start() {

        //フラグ配列を用意
        Flags = new bool[FlagNum];

        //フラグ配列をfalse
        for (int i = 0; i < FlagNum; i++) {
            Flags[i] = false;
        }

        //アイテム
        ItemCount = OBJ_ItemButtons_Image.Count;
        // ItemCount now comes from the button image list, so every per-item array below is sized
        // from it.
        Items = new ItemStatus[ItemCount];
        ItemsInt = new int[ItemCount];
        Im_ItemButton_Image = new Image[ItemCount];
        Im_ItemButton_Panel = new Image[ItemCount];
        Im_ItemDisplay = new Image[ItemCount];
        Bt_ItemButton = new Button[ItemCount];
        SubSceneIntSave = new int[OBJ_ScenePanels.Count];

        for(int i = 0; i < ItemCount; i++) {
            Debug.Log(i);
            Im_ItemButton_Image[i] = OBJ_ItemButtons_Image[i].GetComponent<Image>();
            Im_ItemButton_Panel[i] = OBJ_ItemButtons_Panel[i].GetComponent<Image>();
            Im_ItemDisplay[i] = OBJ_ItemWindows_Image[i].GetComponent<Image>();
            Bt_ItemButton[i] = OBJ_ItemButtons_Panel[i].GetComponent<Button>();

            // This item's components are cached just above in the same iteration, and that order
            // matters because ItemStatusChange reads them. UnGet hides the item's button panel;
            // Loading is still false, but UnGet plays no sound anyway.
            ItemStatusChange(i, ItemStatus.UnGet);
        }

        for(int i = 0; i < OBJ_ScenePanels.Count; i++) {
            SubSceneIntSave[i] = 0;
        }

        _Gimmick06 = GetComponent<Gimmick06>();
        _Gimmick07 = GetComponent<Gimmick07>();
        _Gimmick08 = GetComponent<Gimmick08>();
        _Gimmick10 = GetComponent<Gimmick10>();
        _Gimmick11 = GetComponent<Gimmick11>();
        _Gimmick14 = GetComponent<Gimmick14>();
        _Gimmick15 = GetComponent<Gimmick15>();
        _Gimmick18 = GetComponent<Gimmick18>();
        _Gimmick20 = GetComponent<Gimmick20>();
        _Gimmick21 = GetComponent<Gimmick21>();
        _Gimmick22 = GetComponent<Gimmick22>();
        _Gimmick23 = GetComponent<Gimmick23>();
        _Gimmick24 = GetComponent<Gimmick24>();
        _MiniGame = GetComponent<MiniGame>();
        _MiniGameManualWindow = OBJ_MiniGameManualWindow.GetComponent<ManualWindow>();
        RT_Im_HintPercent = OBJ_Im_HintPercent.GetComponent<RectTransform>();
        Tx_HintPercent = OBJ_Tx_HintPercent.GetComponent<Text>();
        RT_Im_HintPercent_MG = OBJ_Im_HintPercent_MG.GetComponent<RectTransform>();
        Tx_HintPercent_MG = OBJ_Tx_HintPercent_MG.GetComponent<Text>();
        RT_PanelGoToMiniGame = OBJ_PanelGoToMiniGame.GetComponent<RectTransform>();
        _Camera = Camera.GetComponent<Camera>();
        // Im_FadeINOUT must be cached before IE_FadeIN starts, because the coroutine sets its
        // colour before its first yield. bgmPlayed is still false, so the coroutine then waits 0.2
        // s, and the rest of Start finishes in this frame.
        Im_FadeINOUT = OBJ_FadeINOUTPanel.GetComponent<Image>();
        StartCoroutine(IE_FadeIN());
        _MessageWindow = OBJ_MessageWindow.GetComponent<MessageWindow>();
        _AdMob_Interstitial = OBJ_AdmobInterstitial.GetComponent<AdMob_Interstitial>();
        _AdMob_Interstitial.HandleAdClosed();
        _Admob = OBJ_AdMob.GetComponent<AdMob>();

        OBJ_MiniGameManualWindow.SetActive(false);

        // The load button appears only when a save exists under the SaveData key. Starting a new
        // game in IE_StartButton deletes that key.
        if (ES2.Exists("SaveData")) {
            OBJ_LoadButton.SetActive(true);
        }
        else {
            OBJ_LoadButton.SetActive(false);
        }
    }

    void Update() {
    }

    /// <summary>
    /// The first switch acts on SceneInt and the second on ButtonNum alone, so negative item-use
    /// numbers work in any scene. In scenes 0 to 3, button 100 steps 0→1→2→3→0 and button 200 steps
    /// the reverse way. In the close-up scenes, button 300 returns to the parent view.
    /// </summary>
    public void Buttoned(int ButtonNum) {
        if (UnControlable) return;

        Debug.Log("ButtonIsPushed!!" + ButtonNum.ToString());

        switch (SceneInt) {

            case 0:
                switch (ButtonNum) {
                    case 1:
                        // Once Flags[17] is set, scene 5 opens directly. Before that, item 3 must
                        // be selected at Usable1. Using it retires the item, sets the flag and
                        // saves, so later presses skip the item check.
                        if (Flags[17]) {
                            ChangingScene(5);
                        }
                        else if(ItemInt == 3 && Items[3] == ItemStatus.Usable1) {
                            ItemStatusChange(3, ItemStatus.UnUsable);
                            Flags[17] = true;
                            ChangingScene(5);
                            // Sound plays after the scene switch, and the save comes last so that
                            // it captures the retired item and the new flag together.
                            Sound.PlaySe("Door", 1);
                            DataSave();
                        }
                        else {
                            Sound.PlaySe("DoorClosing", 6);
                        }
                        break;
                    case 2:
                        ChangingScene(9);
                        break;
                    case 3:
                        ChangingScene(6);
                        break;
                    case 4:
                        ChangingScene(7);
                        break;
                    case 5:
                        ChangingScene(17);
                        break;
                    case 6:
                        ChangingScene(8);
                        break;
                    case 100:
                        ChangingScene(1);
                        break;
                    case 200:
                        ChangingScene(3);
                        break;
                }
                break;

            case 1:
                switch (ButtonNum) {
                    case 1:
                        ChangingScene(12);
                        break;
                    case 2:
                        ChangingScene(13);
                        break;
                    case 3:
                        ChangingScene(10);
                        break;
                    case 4:
                        ChangingScene(11);
                        break;
                    case 100:
                        ChangingScene(2);
                        break;
                    case 200:
                        ChangingScene(0);
                        break;
                }
                break;

            case 2:
                switch (ButtonNum) {
                    case 1:
                        ChangingScene(16);
                        break;
                    case 2:
                        ChangingScene(25);
                        break;
                    case 3:
                        ChangingScene(14);
                        break;
                    case 4:
                        ChangingScene(15);
                        break;
                    case 100:
                        ChangingScene(3);
                        break;
                    case 200:
                        ChangingScene(1);
                        break;
                }
                break;

            case 3:
                switch (ButtonNum) {
                    case 1:

                        // Before gimmick 20 is cleared, which sets Flags[6], button 1 leads to its
                        // puzzle in scene 20. Afterwards it goes straight to scene 4.
                        if (Flags[6]) {
                            ChangingScene(4);
                        }
                        else {
                            ChangingScene(20);
                        }

                        break;
                    case 2:

                        ChangingScene(19);

                        break;
                    case 3:

                        ChangingScene(18);

                        break;
                    case 100:
                        ChangingScene(0);
                        break;
                    case 200:
                        ChangingScene(2);
                        break;

                }
                break;

            case 4:
                switch (ButtonNum) {
                    case 1:
                        ChangingScene(21);
                        break;
                    case 2:
                        ChangingScene(22);
                        break;
                    case 300:
                        ChangingScene(3);
                        break;
                }
                break;

            case 5:
                switch (ButtonNum) {
                    case 1:
                        // Using item 6 here opens the ending. Flags[24] is set, and ItemButton(-1)
                        // drops the selection: ItemInt is 6 at this point, so the call takes the
                        // reassigning branch. EndingOpen then fades to scene 27.
                        if(ItemInt == 6 && Items[6] == ItemStatus.Usable1   ) {
                            Flags[24] = true;
                            ItemButton(-1);
                            EndingOpen();
                        }
                        else {
                            Sound.PlaySe("DoorClosing", 6);
                        }
                        break;
                    case 2:
                        ChangingScene(23);
                        break;
                    case 3:
                        ChangingScene(24);
                        break;
                    case 300:
                        ChangingScene(0);
                        break;
                }
                break;

            case 6:
                // Gimmick scenes forward only numbers below that gimmick's button count; any other
                // number except 300 falls through without effect.
                if (ButtonNum < 5 && ButtonNum >= 0) 
                    {
                      _Gimmick06.GimmickButton(ButtonNum);
                }
                else if (ButtonNum == 300) {
                    ChangingScene(0);
                }
                break;

            case 7:
                if (ButtonNum < 4 && ButtonNum >= 0) {
                    _Gimmick07.GimmickButton(ButtonNum);
                }
                else if (ButtonNum == 300) {
                    ChangingScene(0);
                }
                break;

            case 8:
                if (ButtonNum < 2 && ButtonNum >= 0) {
                    _Gimmick08.GimmickButton(ButtonNum);
                }
                else if (ButtonNum == 2) {
                    //くま　獲得フラグ
                    Flags[20] = true;

                    //くま　獲得
                    ChangingSubScene(8, 2);

                    //クレヨン　使用可能有効
                    ItemStatusChange(5, ItemStatus.Usable1);
                    // Saving after the flag, the sub-scene and the item stage lets a reload replay
                    // sub-scene 2 of scene 8 and item 5 at Usable1 together.
                    DataSave();

                }
                else if (ButtonNum == 300) {
                    ChangingScene(0);
                }
                break;

            case 9:
                switch (ButtonNum) {
                    case 0:

                        // Item 2 is used twice: here, and through button -100. Each use sets its
                        // own flag, 15 here and 9 there, and only the second use retires the item.
                        // Example: using it here first sets Flags[15] but leaves item 2 usable. A
                        // later -100 sets Flags[9], sees Flags[15] already set and marks item 2
                        // UnUsable.
                        if (ItemInt == 2 && Items[2] == ItemStatus.Usable1) {
                            //プレゼント フラグ
                            Flags[15] = true;

                            //プレゼント
                            ChangingSubScene(9, 1);
                            // Scene 0 also switches to its second state, so the change is visible
                            // from that view as well.
                            ChangingSubScene(0, 1);

                            //成功音
                            Sound.PlaySe("Present",4);

                            //プレゼント使えなくする
                            if (Flags[9]) {
                                ItemStatusChange(2, ItemStatus.UnUsable);
                            }
                            DataSave();

                        }
                        break;
                    case 1:

                        //車 獲得フラグ
                        Flags[16] = true;

                        //車　使用可能有効
                        ItemStatusChange(4, ItemStatus.Usable1);

                        //車　獲得
                        ChangingSubScene(9, 2);
                        DataSave();

                        break;
                    case 300:
                        ChangingScene(0);
                        break;
                }
                break;

            case 10:
                // Numbers 0 to 7 belong to gimmick 10. Number 8 is the pickup step, which records
                // Flags[5], shows sub-scene 2 and hands out item 0 at Usable1.
                if (ButtonNum < 8 && ButtonNum >= 0) {
                    _Gimmick10.GimmickButton(ButtonNum);
                }
                else if (ButtonNum == 8) {
                    //ミルクビン フラグON
                    Flags[5] = true;

                    //ミルクビン獲得
                    ChangingSubScene(10, 2);

                    //ミルクビン使用可能
                    ItemStatusChange(0, ItemStatus.Usable1);
                    DataSave();

                }
                else if (ButtonNum == 300) {
                    ChangingScene(1);
                }
                break;

            case 11:
                // Numbers 0 to 8 belong to gimmick 11. Number 9 records Flags[12], shows sub-scene
                // 2 and hands out item 3, which the scene 0 door later consumes.
                if (ButtonNum < 9 && ButtonNum >= 0) {
                    _Gimmick11.GimmickButton(ButtonNum);
                }
                else if (ButtonNum == 9) {
                    //ロボット フラグON
                    Flags[12] = true;

                    //ロボット獲得
                    ChangingSubScene(11, 2);

                    //ロボット使用可能
                    ItemStatusChange(3, ItemStatus.Usable1);
                    DataSave();

                }
                else if (ButtonNum == 300) {
                    ChangingScene(1);
                }
                break;

            case 12:
                if (ButtonNum == 300) {
                    ChangingScene(1);
                }
                break;

            case 13:
                if (ButtonNum == 300) {
                    ChangingScene(1);
                }
                break;

            case 14:
                if (ButtonNum < 4 && ButtonNum >= 0) {
                    _Gimmick14.GimmickButton(ButtonNum);
                }
                else if (ButtonNum == 300) {
                    ChangingScene(2);
                }
                break;

            case 15:
                if (ButtonNum < 4 && ButtonNum >= 0) {
                    _Gimmick15.GimmickButton(ButtonNum);
                }
                else if (ButtonNum == 300) {
                    ChangingScene(2);
                }
                break;

            case 16:
                if (ButtonNum == 300) {
                    ChangingScene(2);
                }
                break;

            case 17:
                if (ButtonNum == 300) {
                    ChangingScene(0);
                }
                break;

            case 18:
                // Numbers 0 to 3 belong to gimmick 18. Number 4 records Flags[14], shows sub-scene
                // 2 and hands out item 1, which scene 23 consumes.
                if (ButtonNum < 4 && ButtonNum >= 0) {
                    _Gimmick18.GimmickButton(ButtonNum);
                }
                else if (ButtonNum == 4) {
                    //ずがこ　フラグON
                    Flags[14] = true;

                    //ずがこ獲得
                    ChangingSubScene(18, 2);

                    //ずがこ使用可能
                    ItemStatusChange(1, ItemStatus.Usable1);
                    DataSave();

                }
                else if (ButtonNum == 300) {
                    ChangingScene(3);
                }
                break;

            case 19:
                if (ButtonNum == 300) {
                    ChangingScene(3);
                }
                break;

            case 20:
                if (ButtonNum < 3 && ButtonNum >= 0) {
                    _Gimmick20.GimmickButton(ButtonNum);
                }
                else if (ButtonNum == 300) {
                    ChangingScene(3);
                }
                break;

            case 21:

                if (ButtonNum < 5 && ButtonNum >= 0) {
                    // Until gimmick 21 is cleared (Flags[7]), buttons 0 to 4 drive the puzzle.
                    // Afterwards the same buttons, and button 6, lead to scene 26.
                    if (!Flags[7]) {
                        _Gimmick21.GimmickButton(ButtonNum);
                    }
                    else {
                        ChangingScene(26);
                    }
                }
                else if (ButtonNum == 6 && Flags[7]) {
                    ChangingScene(26);
                }
                else if (ButtonNum == 300) {

                    ChangingScene(4);
                }
                break;

            case 22:
                if (ButtonNum == 0) {
                    // Item 0 must be at Usable2 here, the stage that button -100 moves it to. Any
                    // other press only runs HiyokoImage. A successful use retires item 0, sets
                    // Flags[10] and switches scene 4 to sub-scene 1 before saving.
                    if (ItemInt == 0 && Items[0] == ItemStatus.Usable2) {
                        //動ぬいぐるみ フラグON
                        _Gimmick22.HiyokoAnimation();
                        ItemStatusChange(0, ItemStatus.UnUsable);
                        Flags[10] = true;
                        ChangingSubScene(4, 1);
                        DataSave();

                    }
                    else {
                        _Gimmick22.HiyokoImage();
                    }
                }
                else if (ButtonNum == 300) {

                    ChangingScene(4);
                }
                break;

            case 23:
                if (ButtonNum == 0) {
                    // Item 1 is retired on its first use here. After that, Flags[18] lets every
                    // press replay the animation without the item.
                    if (ItemInt == 1 && Items[1] == ItemStatus.Usable1) {
                        //ロボットのフラグON
                        Flags[18] = true;

                        //ロボットのSE
                        Sound.PlaySe("Item",-1);

                        //ずがこ使用不可
                        ItemStatusChange(1, ItemStatus.UnUsable);

                        //ロボットのアニメーション
                        _Gimmick23.RobotAnimation();
                        DataSave();
                    }
                    else if (Flags[18]) {
                        //ロボットのアニメーション
                        _Gimmick23.RobotAnimation();
                    }

                }
                else if (ButtonNum == 300) {
                    ChangingScene(5);
                }
                break;

            case 24:
                // Numbers 0 to 7 belong to gimmick 24. Number 8 records Flags[23], shows sub-scene
                // 2 and hands out item 6, which opens the ending in scene 5.
                if (ButtonNum < 8 && ButtonNum >= 0) {
                    _Gimmick24.GimmickButton(ButtonNum);
                }
                else if (ButtonNum == 8) {
                    //絵本 フラグON
                    Flags[23] = true;

                    //絵本獲得
                    ChangingSubScene(24, 2);

                    //絵本　使用可能有効
                    ItemStatusChange(6, ItemStatus.Usable1);
                    DataSave();
                    
                }
                else if (ButtonNum == 300) {
                    ChangingScene(5);
                }
                break;

            case 25:
                if (ButtonNum == 300) {
                    ChangingScene(2);
                }
                break;

            case 26:
                // Scene 26 is reached only after gimmick 21 is cleared. Button 5 here grants item
                // 2 at Usable1 and records Flags[8].
                if (ButtonNum == 5) {
                    //車 フラグON
                    Flags[8] = true;

                    //車　獲得
                    ChangingSubScene(26, 1);

                    //車使用可能
                    ItemStatusChange(2, ItemStatus.Usable1);

                    DataSave();
                }
                else if(ButtonNum == 300) {
                    ChangingScene(21);
                }
                break;

            // Scene 27 is the ending screen that IE_EndingOpen switches to. Button 2 animates the
            // mini game offer panel in, and button 5 closes it. Button 3 starts the mini game
            // through the ad callback, and button 4 returns to the title. Button 0 does nothing.
            case 27:
                switch (ButtonNum) {
                    case 0:


                        break;
                    case 5:

                        OBJ_PanelGoToMiniGame.SetActive(false);

                        break;

                    case 2:

                        StartCoroutine(IE_OpeningPanelGoToMiniGame());
                        

                        break;

                    case 3:

                        MovieForMiniGame();
                        
                        break;
                    case 4:

                        Back_Title();

                        break;
                }
                break;
        }

        // This second switch runs after the scene switch on every press, so these negative numbers
        // act wherever the pressed button sits.
        switch (ButtonNum) {

            case -106:

                // Button -106 has an effect only during the mini game, where it passes discovery
                // number 3 to MiniGame.
                if (MiniGaming) {
                    _MiniGame.MGDiscover(3);
                }

                break;

            //くまアイテムをクリック
            case -100:

                // Example: with item 2 selected at Usable1, item 0 moves to Usable2 and switches
                // to its second sprite, and Flags[9] is set. Item 2 is retired only if Flags[15]
                // was already set by the scene 9 use.
                if (ItemInt == 2 && Items[2] == ItemStatus.Usable1) {
                    //くま　使えるようにする
                    ItemStatusChange(0, ItemStatus.Usable2);

                    //くま　使うときの音
                    Sound.PlaySe("Item", -1);

                    //ミニ金庫　開けたときフラグ
                    Flags[9] = true;

                    //プレゼントのアイテムを使えないように
                    if (Flags[15]) {
                        ItemStatusChange(2, ItemStatus.UnUsable);
                    }
                    DataSave();

                }
                break;

            case -104:

                // Item 5 unlocks item 4's second stage: item 4 moves to Usable2, Flags[21] records
                // this, and item 5 is retired. Clearing gimmick 24 later retires item 4 from
                // whichever usable stage it is in.
                if (ItemInt == 5 && Items[5] == ItemStatus.Usable1) {


                    //棚　使えるようにするかつ場面切り替え
                    ItemStatusChange(4, ItemStatus.Usable2);

                    //棚　使うときの音
                    Sound.PlaySe("Item",-1);

                    //棚　開けたときフラグ
                    Flags[21] = true;

                    //クレヨン　使えないようにする
                    ItemStatusChange(5, ItemStatus.UnUsable);

                    DataSave();

                }
                break;
        }
    }

    /// <summary>
    /// Activates the one panel whose index matches and hides every other. A number outside the list
    /// hides them all, yet SceneInt still takes that value.
    /// </summary>
    public void ChangingScene(int _SceneInt) {

        for (int i = 0; i < OBJ_ScenePanels.Count; i++) {
            if (i == _SceneInt) {
                OBJ_ScenePanels[i].SetActive(true);
            }
            else {
                OBJ_ScenePanels[i].SetActive(false);
            }
        }

        SceneInt = _SceneInt;
    }

    //サブシーンの切り替え
    public void ChangingSubScene(int _SceneInt, int SubSceneInt) {

        // The value is recorded before the visual switch, for every scene number, including those
        // without a case below. The index must be below the OBJ_ScenePanels count, since that
        // count sizes the array.
        SubSceneIntSave[_SceneInt] = SubSceneInt;

        // Each case shows entry SubSceneInt of that scene's list and hides the rest. The loop
        // bound is the number of states the scene has. A SubSceneInt at or past that bound hides
        // them all.
        switch (_SceneInt) {
            case 0:
                for (int i = 0; i < 2; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene0[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene0[i].SetActive(false);
                    }
                }
                break;
            case 4:
                for (int i = 0; i < 2; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene4[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene4[i].SetActive(false);
                    }
                }
                break;
            case 6:
                for (int i = 0; i < 2; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene6[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene6[i].SetActive(false);
                    }
                }
                break;
            case 7:
                for (int i = 0; i < 2; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene7[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene7[i].SetActive(false);
                    }
                }
                break;
            case 8:
                for (int i = 0; i < 3; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene8[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene8[i].SetActive(false);
                    }
                }
                break;
            case 9:
                for (int i = 0; i < 3; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene9[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene9[i].SetActive(false);
                    }
                }
                break;
            case 10:
                for (int i = 0; i < 3; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene10[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene10[i].SetActive(false);
                    }
                }
                break;
            case 11:
                for (int i = 0; i < 3; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene11[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene11[i].SetActive(false);
                    }
                }
                break;
            case 14:
                for (int i = 0; i < 2; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene14[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene14[i].SetActive(false);
                    }
                }
                break;
            case 15:
                for (int i = 0; i < 2; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene15[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene15[i].SetActive(false);
                    }
                }
                break;
            case 18:
                for (int i = 0; i < 3; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene18[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene18[i].SetActive(false);
                    }
                }
                break;
            case 24:
                for (int i = 0; i < 3; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene24[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene24[i].SetActive(false);
                    }
                }
                break;
            case 26:
                for (int i = 0; i < 2; i++) {
                    if (i == SubSceneInt) {
                        OBJ_SubScene26[i].SetActive(true);
                    }
                    else {
                        OBJ_SubScene26[i].SetActive(false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Locks input for about 0.6 s: a 0.15 s wait, the click sound, then 0.45 s more before the
    /// flag and scene change. Gimmicks 20 and 21 switch the whole scene instead of a sub-scene.
    /// </summary>
    IEnumerator IE_GimmickClear(int ClearedGimmickInt) {
        UnControlable = true;
        yield return new WaitForSeconds(0.15f);
        Sound.PlaySe("kachi",2);
        yield return new WaitForSeconds(0.45f);

            // Gimmick numbers match scene numbers, so most cases flip their own scene to sub-scene
            // 1. An unknown number still waits and unlocks but changes nothing.
            switch (ClearedGimmickInt) {
                case 6:
                    Debug.Log("Gimmick6 Is Cleared!!!!!");
                    Flags[0] = true;
                    ChangingSubScene(6, 1);
                    DataSave();
                    break;
                case 7:
                    Debug.Log("Gimmick7 Is Cleared!!!!!");
                    Flags[2] = true;
                    ChangingSubScene(7, 1);
                    DataSave();
                    break;
                case 8:
                    Debug.Log("Gimmick8 Is Cleared!!!!!");
                    Flags[19] = true;
                    ChangingSubScene(8, 1);
                    DataSave();
                    break;
                case 10:
                    Debug.Log("Gimmick10 Is Cleared!!!!!");
                    Flags[4] = true;
                    ChangingSubScene(10, 1);
                    DataSave();
                    break;
                case 11:
                    Debug.Log("Gimmick11 Is Cleared!!!!!");
                    Flags[11] = true;
                    ChangingSubScene(11, 1);
                    DataSave();
                    break;
                case 14:
                    Debug.Log("Gimmick14 Is Cleared!!!!!");
                    Flags[1] = true;
                    ChangingSubScene(14, 1);
                    DataSave();
                    break;
                case 15:
                    Debug.Log("Gimmick15 Is Cleared!!!!!");
                    Flags[3] = true;
                    ChangingSubScene(15, 1);
                    DataSave();
                    break;
                case 18:
                    Debug.Log("Gimmick18 Is Cleared!!!!!");
                    Flags[13] = true;
                    ChangingSubScene(18, 1);
                    DataSave();
                    break;
                case 20:
                    Debug.Log("Gimmick20 Is Cleared!!!!!");
                    Flags[6] = true;
                    ChangingScene(4);
                    DataSave();
                    break;
                case 21:
                    Debug.Log("Gimmick21 Is Cleared!!!!!");
                    Flags[7] = true;
                    ChangingScene(26);
                    DataSave();
                    break;
                case 24:
                    Debug.Log("Gimmick24 Is Cleared!!!!!");
                    Flags[22] = true;
                    ChangingSubScene(24, 1);
                    // Item 4 is retired only from a usable stage, so an item 4 at UnGet stays
                    // hidden rather than showing as a greyed button.
                    if(Items[4] == ItemStatus.Usable1 || Items[4] == ItemStatus.Usable2 || Items[4] == ItemStatus.Usable3) {
                        ItemStatusChange(4, ItemStatus.UnUsable);
                    }
                    DataSave();
                    break;


            }

        UnControlable = false;
    }

    /// <summary>
    /// Returns at once; the flag, sub-scene and save happen about 0.6 s later inside the coroutine.
    /// </summary>
    public void GimmickClear(int ClearedGimmickInt) {
        StartCoroutine(IE_GimmickClear(ClearedGimmickInt));
    }

    /// <summary>
    /// Pressing a different item selects it. Pressing the selected item again closes all item
    /// windows, opens only its own and clears the selection. Example: with ItemInt at 2, pressing
    /// button 2 opens window 2 and sets ItemInt to -1. The loop then paints the selected button
    /// yellow and every not-yet-retired one light grey, and retired buttons keep their dark colour.
    /// </summary>
    public void ItemButton(int ItemButtonNum) {
        if (ItemInt != ItemButtonNum) { 
            ItemInt = ItemButtonNum;
        }
        else {
            for (int i = 0; i < ItemCount; i++) {
                OBJ_ItemWindows_Panel[i].SetActive(false);
            }
            OBJ_ItemWindows_Panel[ItemButtonNum].SetActive(true);
            ItemInt = -1;

        }

        for(int i = 0; i < ItemCount; i++) {
            if(i == ItemInt) {  //アイテムウインドウが開いているとき
                Im_ItemButton_Panel[i].color = new Color(1f, 1f, 0.3f);
            }
            else if (Items[i] != ItemStatus.UnUsable) {   //そのアイテムが使用可能であるとき
                Im_ItemButton_Panel[i].color = new Color(0.8f, 0.8f, 0.8f); 
            }
        }
    }

    /// <summary>
    /// Stores the stage, then redraws the item's button, panel and window to match. Usable1 also
    /// opens the item's window and plays the item sound unless Loading is set. Usable2 and Usable3
    /// swap both sprites from the matching list. Only the UnUsable branch touches
    /// Bt_ItemButton.interactable, and it switches it off.
    /// </summary>
    public void ItemStatusChange(int ChangingItemNum, ItemStatus IS) {
        Items[ChangingItemNum] = IS;

        switch (Items[ChangingItemNum]) {
            case ItemStatus.UnGet:
                OBJ_ItemButtons_Panel[ChangingItemNum].SetActive(false);
                break;
            case ItemStatus.Usable1:
                OBJ_ItemButtons_Panel[ChangingItemNum].SetActive(true);
                if (!Loading) {
                    Sound.PlaySe("Item", 3);
                }
                OBJ_ItemWindows_Panel[ChangingItemNum].SetActive(true);
                Im_ItemButton_Image[ChangingItemNum].color = new Color(1f, 1f, 1f);
                Im_ItemDisplay[ChangingItemNum].color = new Color(1f, 1f, 1f);
                Im_ItemButton_Panel[ChangingItemNum].color = new Color(0.82f, 0.82f, 0.82f);
                break;
            case ItemStatus.Usable2:
                OBJ_ItemButtons_Panel[ChangingItemNum].SetActive(true);
                Im_ItemButton_Image[ChangingItemNum].color = new Color(1f, 1f, 1f);
                Im_ItemDisplay[ChangingItemNum].color = new Color(1f, 1f, 1f);
                Im_ItemButton_Panel[ChangingItemNum].color = new Color(0.82f, 0.82f, 0.82f);
                Im_ItemButton_Image[ChangingItemNum].sprite = SecondItemDisplay[ChangingItemNum];
                Im_ItemDisplay[ChangingItemNum].sprite = SecondItemDisplay[ChangingItemNum];
                break;
            case ItemStatus.Usable3:
                OBJ_ItemButtons_Panel[ChangingItemNum].SetActive(true);
                Im_ItemButton_Image[ChangingItemNum].color = new Color(1f, 1f, 1f);
                Im_ItemDisplay[ChangingItemNum].color = new Color(1f, 1f, 1f);
                Im_ItemButton_Panel[ChangingItemNum].color = new Color(0.82f, 0.82f, 0.82f);
                Im_ItemButton_Image[ChangingItemNum].sprite = ThirdItemDisplay[ChangingItemNum];
                Im_ItemDisplay[ChangingItemNum].sprite = ThirdItemDisplay[ChangingItemNum];
                break;
            case ItemStatus.UnUsable:
                OBJ_ItemButtons_Panel[ChangingItemNum].SetActive(true);
                Bt_ItemButton[ChangingItemNum].interactable = false;
                Im_ItemButton_Image[ChangingItemNum].color = new Color (0.2f, 0.2f, 0.2f);
                Im_ItemDisplay[ChangingItemNum].color = new Color(0.5f, 0.5f, 0.5f);
                Im_ItemButton_Panel[ChangingItemNum].color = new Color(0.2f, 0.2f, 0.2f);
                // Resetting the selection to -1 means an item that was used up stays no longer
                // selected.
                ItemInt = -1;
                break;
        }

        
    }

    /// <summary>
    /// Hides only the window and leaves the selection and colours alone. DataLoad uses it to undo
    /// the window that the Usable1 branch opens.
    /// </summary>
    public void ItemWindowClose(int ClosingItemNum) {
            OBJ_ItemWindows_Panel[ClosingItemNum].SetActive(false);
    }

    /// <summary>
    /// Checks an ordered chain of conditions and returns the first step not yet done, so later
    /// flags can skip earlier hints. Example: Flags[6] set and Flags[7] and Flags[22] clear gives
    /// 4, because the first four tests all need Flags[6] clear. With every tested flag set it
    /// returns 16. During the mini game, MiniGameFlag entries 0 to 2 give 17, 19 or 18, or 20 once
    /// all three are set.
    /// </summary>
    public int CalcHintNum() {

        if (!MiniGaming) {
            if(!Flags[0] && !Flags[6] && !Flags[3]) {
                //くま　ヒント番号0
                return 0;
            }
            else if (!Flags[2] && !Flags[6]) {
                //くるま　ヒント番号1
                return 1;
            }
            else if (!Flags[3] && !Flags[6]) {
                //クレヨン　ヒント番号2
                return 2;
            }
            else if (!Flags[6]) {
                //部屋１
                return 3;
            }
            else if (!Flags[7] && !Flags[22]) {
                //木箱　ヒント番号4
                return 4;
            }
            else if (!Flags[1]) {
                //ロケット　ヒント番号5
                return 5;
            }
            else if(!Flags[4] && !Flags[11]) {
                //ミルクビン　ヒント番号6
                return 6;
            }
            else if (!Flags[10] && !Flags[11]) {
                //ヒヨコ　ヒント番号7
                return 7;
            }
            else if (!Flags[11] && !Flags[13]) {
                //ロボット　ヒント番号8
                return 8;
            }
            else if (!Flags[17]) {
                //部屋３　ヒント番号9
                return 9;
            }
            else if (!Flags[13] && !Flags[19]) {
                //ずがこ　ヒント番号10
                return 10;
            }
            else if (!Flags[15] && !Flags[22]) {
                //プレゼント　ヒント番号11
                return 11;
            }
            else if (!Flags[18] && !Flags[19]) {
                //車　ヒント番号12
                return 12;
            }
            else if (!Flags[19] && !Flags[22]) {
                //本　ヒント番号13
                return 13;
            }
            else if (!Flags[21] && !Flags[22]) {
                //棚　ヒント番号14
                return 14;
            }
            else if (!Flags[22]) {
                //絵本ヒント番号15
                return 15;
            }
            else {
                //ゴール　ヒント番号16
                return 16;
            }
        }
        else {
            if (!_MiniGame.MiniGameFlag[0]) return 17;
            else if (!_MiniGame.MiniGameFlag[1]) return 19;
            else if (!_MiniGame.MiniGameFlag[2]) return 18;

            else return 20;
        }
    }

    public void Hint() {
        int HintNum = CalcHintNum();
        // The hint number is computed before the lock check, so a locked call evaluates it but
        // changes nothing on screen.
        if (UnControlable) return;

        OBJ_HintWindows_Panel[HintNum].SetActive(true);

        // The bar's right anchor is the percentage divided by 100, so 50 % stretches it to half
        // width. In the mini game, the text shows found/total from MiniGameFlag and the bar shows
        // the floored percentage.
        if (!MiniGaming) {
            Tx_HintPercent.text = CalcPercent().ToString() + "%";
            RT_Im_HintPercent.anchorMax = new Vector2(CalcPercent() / 100f, 1);
            OBJ_HintPercentPanel.SetActive(true);
        }
        else {
            Tx_HintPercent_MG.text = CalcPercent_MG(false).ToString() + "/" + _MiniGame.MiniGameFlag.Length.ToString();
            RT_Im_HintPercent_MG.anchorMax = new Vector2(CalcPercent_MG(true) / 100f, 1);
            OBJ_HintPercentPanel_MG.SetActive(true);
        }

        // The switch only logs which hint was opened; the window shown is already chosen by index
        // above.
        switch (HintNum) {
            case 0: 
                Debug.Log("熊のヒント");
                break;
            case 1:
                Debug.Log("車のヒント");
                break;
            case 2:
                Debug.Log("クレヨンのヒント");
                break;
            case 3:
                Debug.Log("ゲートのヒント");
                break;
            case 4:
                Debug.Log("RAINBOWのヒント");
                break;
            case 5:
                Debug.Log("ロケットのヒント");
                break;
            case 6:
                Debug.Log("男の子女の子のヒント");
                break;
            case 7:
                Debug.Log("ヒヨコを歩かせるのヒント");
                break;
            case 8:
                Debug.Log("ひよこの謎のヒント");
                break;
            case 9:
                Debug.Log("部屋３を開けるのヒント");
                break;
            case 10:
                Debug.Log("哺乳瓶のヒント");
                break;
            case 11:
                Debug.Log("プレゼントのヒント");
                break;
            case 12:
                Debug.Log("ロボを動かすのヒント");
                break;
            case 13:
                Debug.Log("ロボの謎のヒント");
                break;
            case 14:
                Debug.Log("本を開けるのヒント");
                break;
            case 15:
                Debug.Log("好物のヒント");
                break;
            case 16:
                Debug.Log("ゴールするのヒント");
                break;
        }
    }

    /// <summary>
    /// Recomputes the hint number to find the open window, so it closes the right one only if no
    /// flag changed since Hint ran. Both progress panels are hidden, whichever was shown.
    /// </summary>
    public void HintWindowClose() {
        int HintNum = CalcHintNum();
        OBJ_HintWindows_Panel[HintNum].SetActive(false);
        OBJ_HintPercentPanel.SetActive(false);
        OBJ_HintPercentPanel_MG.SetActive(false);
    }

    /// <summary>
    /// Counts set flags among indices 0 to 23 and floors the share. Example: 12 set flags give 12 /
    /// 24 * 100 = 50, and 23 give 95.83, floored to 95. Flags at index 24 and above never count.
    /// </summary>
    public int CalcPercent() {
        float Count = 0;
        for(int i = 0; i < 24; i++) {
            if (Flags[i])  Count++;
        }

        return Mathf.FloorToInt(Count / 24f * 100f);
    }

    /// <summary>
    /// With true it returns the floored percentage of set mini game flags; with false it returns
    /// the plain count. Example: 2 of 3 set gives 66 with true (2 / 3 * 100 = 66.67) or 2 with
    /// false.
    /// </summary>
    public int CalcPercent_MG(bool PercentTrue_NumFalse) {

            float Count = 0;

        for (int i = 0; i < _MiniGame.MiniGameFlag.Length; i++) {
            if (_MiniGame.MiniGameFlag[i]) {
                Count++;
            }
        }

        if (PercentTrue_NumFalse) {
            return Mathf.FloorToInt(Count / _MiniGame.MiniGameFlag.Length * 100f);
        }
        else {
            return Mathf.FloorToInt(Count);
        }


    }

    /// <summary>
    /// All the work happens in the callback handed to AdMobReward.instance.Show, and the hint
    /// number is computed when that callback runs. 0 opens the hint panel and removes the cover
    /// from the answer button. 1 opens the answer panel. Any other value does nothing.
    /// </summary>
    public void MovieForHint(int HintOrAnswer/*0がヒントで1が答え、CalcNumberを基準*/ ) {
        AdMobReward.instance.Show(() =>
        {
            switch (HintOrAnswer) {
                case 0:
                    OBJ_Hints_Panel[CalcHintNum()].SetActive(true);
                    OBJ_Answers_ButtonCover[CalcHintNum()].SetActive(false);
                    break;
                case 1:
                    OBJ_Answers_Panel[CalcHintNum()].SetActive(true);
                    break;

            }
        });
    }

    /// <summary>
    /// The BGM fade, the mini game start sequence and hiding the offer panel all run from inside
    /// the callback handed to Show.
    /// </summary>
    public void MovieForMiniGame() {
        AdMobReward.instance.Show(() =>
        {
            StartCoroutine(IE_BGMFadeOut());
            StartCoroutine(IE_StartingMiniGame());
            OBJ_PanelGoToMiniGame.SetActive(false);
        });
    }

    /// <summary>
    /// Runs the screen fade and the BGM fade side by side. The music is gone after about 0.5 s, and
    /// the screen is fully covered after about 1 s.
    /// </summary>
    public void EndingOpen() {
        StartCoroutine(IE_EndingOpen());
        StartCoroutine(IE_BGMFadeOut());
    }

    IEnumerator IE_EndingOpen() {
        // The scene change, the bursts, the hidden item and hint systems and the white background
        // are all applied while the overlay is opaque. They appear only as it fades in, and the
        // clear BGM starts after that.
        yield return IE_FadeOUT();

        ChangingScene(27);
        Brusts.SetActive(true);

        OBJ_ItemSystem.SetActive(false);
        OBJ_HintSystem.SetActive(false);
        _Camera.backgroundColor = new Color32(255, 255, 255, 255);

        yield return IE_FadeIN();
        Sound.PlayBgm("bgmClear");
    }

    /// <summary>
    /// Raises the overlay alpha in 20 steps of 0.05, from 0.05 to 1.0, waiting 0.05 s after each.
    /// It ends fully opaque after roughly 1 s and leaves the panel active for IE_FadeIN.
    /// </summary>
    IEnumerator IE_FadeOUT() {
        OBJ_FadeINOUTPanel.SetActive(true);
        for (int i = 1; i < 21; i++) {
            Im_FadeINOUT.color = new Color(1f, 1f, 1f, i * 0.05f);
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Starts fully opaque and waits 0.2 s only on the first run. It then lowers alpha in 20 steps
    /// down to 0 and deactivates the panel at the end.
    /// </summary>
    IEnumerator IE_FadeIN() {
        Im_FadeINOUT.color = new Color(1f, 1f, 1f, 1f);

        if (!bgmPlayed) {
            yield return new WaitForSeconds(0.2f);
        }
        OBJ_FadeINOUTPanel.SetActive(true);
        for (int i = 1; i < 21; i++) {
            Im_FadeINOUT.color = new Color(1f, 1f, 1f, 1 - i * 0.05f);
            yield return new WaitForSeconds(0.05f);
        }
        OBJ_FadeINOUTPanel.SetActive(false);

        if (!bgmPlayed) {
            bgmPlayed = true;
        }
    }

    /// <summary>
    /// The screen is covered before the interstitial call and the scene load. Loading the scene by
    /// name rebuilds its objects, so their state starts over from Start.
    /// </summary>
    IEnumerator IE_BackTitle() {
        yield return IE_FadeOUT();
        _AdMob_Interstitial.InterstitialShow();
        Sound.StopBgm();
        SceneManager.LoadScene("HoikuenMainScene");
    }

    public void StartButton(bool newGame) {
        StartCoroutine(IE_StartButton(newGame));
        Sound.SEVolume(0.15f, 7);
    }

    /// <summary>
    /// Loading stays true through the whole sequence, so restored items make no sound. A new game
    /// shows scene 0 and deletes the old save only after the fade-in. Continuing runs DataLoad
    /// while the screen is covered, so restored items and sub-scenes are in place before it clears.
    /// </summary>
    IEnumerator IE_StartButton(bool newGame) {
        Loading = true;
        if (newGame) {
            yield return IE_FadeOUT();
            OBJ__TitlePanel.SetActive(false);
            ChangingScene(0);
            yield return IE_FadeIN();
            Sound.PlayBgm("bgm");
            _MessageWindow.MessageButtoned();
            OBJ_MiniGameManualWindow.SetActive(false);
            // Once deleted, the save key is absent until the next DataSave writes it again, so the
            // load button check in Start fails until then.
            ES2.Delete("SaveData");
            _Admob.RequestBanner();
            Loading = false;
        }
        else {
            yield return IE_FadeOUT();
            OBJ__TitlePanel.SetActive(false);
            ChangingScene(0);
            DataLoad();
            yield return IE_FadeIN();
            Sound.PlayBgm("bgm");
            OBJ_MessageWindow.SetActive(false);
            OBJ_ManualWindow.SetActive(false);
            _Admob.RequestBanner();
            Loading = false;
        }
    }

    /// <summary>
    /// Lowers BGM volume through 0.9, 0.8 down to 0.0 in ten 0.05 s steps, then stops the music. It
    /// restores volume 1 so that the next PlayBgm starts at full level.
    /// </summary>
    IEnumerator IE_BGMFadeOut() {

        for (int i = 1; i < 11; i++) {
            Sound.BGMVolume(1 - 0.1f * i);
            yield return new WaitForSeconds(0.05f);
        }
        Sound.StopBgm();
        Sound.BGMVolume(1);
    }

    IEnumerator IE_StartingMiniGame() {
    
            // Switches to scene 0 behind the overlay, starts the mini game and hides the bursts.
            // It also sets MiniGaming, which from then on stops DataSave and sends hints to the
            // mini game branch. The item and hint systems return and the background turns grey,
            // and the mini game manual opens after the fade-in.
            yield return IE_FadeOUT();
            ChangingScene(0);
            _MiniGame.MiniGameStart();
            Brusts.SetActive(false);

            MiniGaming = true;
            OBJ_ItemSystem.SetActive(true);
            OBJ_HintSystem.SetActive(true);
            _Camera.backgroundColor = new Color(0.65625f, 0.65625f, 0.65625f, 1f);

            yield return IE_FadeIN();
            Sound.PlayBgm("bgm");
            OBJ_MiniGameManualWindow.SetActive(true);
            _MiniGameManualWindow.ManualButtoned();
        
        
    }

    /// <summary>
    /// Writes Flags, the item stages as ints and SubSceneIntSave under three tag strings of the
    /// SaveData key. Nothing is written during the mini game, so the stored state stays at the
    /// progress reached before it.
    /// </summary>
    public void DataSave() {
        if (MiniGaming) return;

        ES2.Save(Flags, "SaveData" + "?tag=" + "Flags");

        for(int i = 0; i < ItemCount; i++) {
            ItemsInt[i] = (int)Items[i];
        }
        ES2.Save(ItemsInt, "SaveData" + "?tag=" + "ItemsInt");
        ES2.Save(SubSceneIntSave, "SaveData" + "?tag=" + "SubSceneIntSave");
    }

    public void DataLoad() {
        // Does nothing without a save. It replaces Flags wholesale, then replays every item stage
        // through ItemStatusChange so buttons, sprites and colours match, and closes each window
        // that the Usable1 branch opens. The loop reads ItemCount entries, so the saved item array
        // must be at least that long.
        if (!ES2.Exists("SaveData")) return;

        Flags = ES2.LoadArray<bool>("SaveData" + "?tag=" + "Flags");
        ItemsInt = ES2.LoadArray<int>("SaveData" + "?tag=" + "ItemsInt");

        for(int i = 0; i < ItemCount; i++) {
            Items[i] = (ItemStatus)ItemsInt[i];
            ItemStatusChange(i, Items[i]);
            ItemWindowClose(i);
        }

        // Replaying every saved slot through ChangingSubScene redraws each scene's state. Slots
        // for scenes without a case there only rewrite the stored value.
        SubSceneIntSave = ES2.LoadArray<int>("SaveData" + "?tag=" + "SubSceneIntSave");
        for(int i = 0; i < SubSceneIntSave.Length; i++) {
            ChangingSubScene(i, SubSceneIntSave[i]);
        }

    }

    /// <summary>
    /// Grows the panel's scale through 0, 0.2 up to 1.0 in six steps about 0.02 s apart. Input
    /// stays locked until the panel reaches full size.
    /// </summary>
    IEnumerator IE_OpeningPanelGoToMiniGame() {
        UnControlable = true;
        OBJ_PanelGoToMiniGame.SetActive(true);
        for (int i = 0; i < 6; i++) {
            RT_PanelGoToMiniGame.localScale = new Vector2(i * 0.2f, i * 0.2f);
            yield return new WaitForSeconds(0.02f);
        }
        UnControlable = false;
    }

    //タイトルに戻る
    public void Back_Title() {
        // Both coroutines start together, so the BGM fade of about 0.5 s finishes before the 1 s
        // screen fade reaches the scene load.
        StartCoroutine(IE_BackTitle());
        StartCoroutine(IE_BGMFadeOut());
    }

    /*以下共通*/

    //レビューボタン
    public void ReviewButton() {
        // Hands a fixed store link to Application.OpenURL; nothing else in this class depends on
        // the result.
        Application.OpenURL("market://details?id=com.PribeRio.EscapeHoikuen");
    }

    //プライバシーポリシー
    public void PrivacyPolicy() {
        // Same pattern for the privacy policy page, opened through Application.OpenURL.
        Application.OpenURL("https://privacy-policy.example/posts/106492350602777");

    }
}
