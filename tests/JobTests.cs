/*
 * Checks the game's jobs end to end, one test each, on a scene that GameTest loads afresh into its
 * own save folder for every test. Each test drives the manager and its sibling scripts through the
 * public methods a button would call. It then reads the outcome from which objects are active, a
 * Graphic's alpha or colour, a Text's text, the save file and the lines written into Log. Settle
 * runs frames until no coroutine is left, so it follows any press whose effect is animated; a
 * check made before it sees a fade or slide part way.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameMgrHoikuen.ItemStatus;

/// <summary>One short test for each job in ../shared/DESIGN.md.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Start_ShowsTheTitleFadesInAndShowsLoadOnlyWithASave()
    {
        Assert.True(Shown("OBJ__TitlePanel"));
        // The test folder starts empty, so there is no save and the load button stays hidden.
        Assert.False(Shown("OBJ_LoadButton"));

        // Save() with no arguments still creates the SaveData file, with all 26 flags false.
        Save();
        SceneManager.LoadScene("HoikuenMainScene");
        // A single frame runs Start; the fade panel is then up and fully opaque, and only Settle
        // lets the fade finish and hide it.
        Headless.Frame();
        Assert.True(Shown("OBJ_FadeINOUTPanel"));
        Assert.Equal(1f, Alpha("OBJ_FadeINOUTPanel"));
        Settle();
        Assert.False(Shown("OBJ_FadeINOUTPanel"));
        Assert.True(Shown("OBJ_LoadButton"));
    }

    [Fact]
    public void NewGame_GoesToRoom0StartsTheIntroAndDeletesTheSave()
    {
        // A save is written first so that a new game's deletion of it can be checked.
        Save();
        NewGame();

        Assert.False(Shown("OBJ__TitlePanel"));
        Assert.True(Shown("OBJ_ScenePanels[0]"));
        Assert.Equal(0, Mgr.SceneInt);
        // The first intro text is transparent at load, so an alpha of 1 (to three places) shows it
        // faded in.
        Assert.Equal(1f, Alpha("OBJ_MessageWindow.OBJ_Texts[0]"), 3);
        Assert.False(ES2.Exists("SaveData"));
        Assert.Contains("Sound: BGM bgm (11062)", Log.ToString());
        Assert.Contains("AdMob: banner requested", Log.ToString());
    }

    [Fact]
    public void Intro_TapsThroughTheTextsThenPagesThroughTheManual()
    {
        NewGame();
        MessageWindow message = On<MessageWindow>("OBJ_MessageWindow");
        // Settle after each tap lets the text's fade finish; the three taps go through the three
        // texts and then hand over to the manual.
        message.MessageButtoned();
        Settle();
        Assert.True(Shown("OBJ_MessageWindow.OBJ_Texts[1]"));
        message.MessageButtoned();
        Settle();
        message.MessageButtoned();
        Settle();
        Assert.False(Shown("OBJ_MessageWindow"));
        Assert.True(Shown("OBJ_ManualWindow.OBJ_ManualPanel[0]"));

        ManualWindow manual = On<ManualWindow>("OBJ_ManualWindow");
        // Paging needs no Settle: two presses move from panel 0 to panel 2, and a third, past the
        // last of the three, closes the window.
        manual.ManualButtoned();
        manual.ManualButtoned();
        Assert.False(Shown("OBJ_ManualWindow.OBJ_ManualPanel[1]"));
        Assert.True(Shown("OBJ_ManualWindow.OBJ_ManualPanel[2]"));
        manual.ManualButtoned();
        Assert.False(Shown("OBJ_ManualWindow"));
    }

    [Fact]
    public void Walk_TurnsBetweenTheWallsOpensCloseUpsAndGoesBack()
    {
        NewGame();
        // Each pair is a button and the scene it must lead to, starting from scene 0: 100 turns
        // 0→1→2→3→0, 200 turns 0→3 and later 3→2, 3 opens 18 from scene 3, 2 opens 25 from scene
        // 2, and 300 returns to the scene each close-up came from.
        foreach ((int button, int scene) in new[] { (100, 1), (100, 2), (100, 3), (100, 0), (200, 3), (3, 18), (300, 3), (200, 2), (2, 25), (300, 2) })
        {
            Mgr.Buttoned(button);
            Assert.Equal(scene, Mgr.SceneInt);
            Assert.True(Shown($"OBJ_ScenePanels[{scene}]"));
        }
        // Exactly one of the 28 panels is left active, so each change hid the panel before it.
        Assert.Single(Enumerable.Range(0, 28), i => Shown($"OBJ_ScenePanels[{i}]"));
    }

    [Fact]
    public void Items_PickUpSelectOpenCloseAndGreyOut()
    {
        // Button 8 in scene 10 adds item 0: its button shows, its window opens and the Item sound
        // plays on channel 3.
        Press(10, 8);
        Assert.True(Shown("OBJ_ItemButtons_Panel[0]"));
        Assert.True(Shown("OBJ_ItemWindows_Panel[0]"));
        Assert.Contains("Sound: SE Item (640) channel 3", Log.ToString());
        Mgr.ItemWindowClose(0);
        Assert.False(Shown("OBJ_ItemWindows_Panel[0]"));

        // The first select only tints the button yellow (1, 1, 0.3); selecting the same item again
        // opens its window.
        Select(0);
        Assert.Equal(new Color(1f, 1f, 0.3f), On<Image>("OBJ_ItemButtons_Panel[0]").color);
        Select(0);
        Assert.True(Shown("OBJ_ItemWindows_Panel[0]"));

        // The Button turns non-interactable, while the 0.2 grey goes on a separate image object
        // with the same index.
        Mgr.ItemStatusChange(0, UnUsable);
        Assert.False(On<Button>("OBJ_ItemButtons_Panel[0]").interactable);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f), On<Image>("OBJ_ItemButtons_Image[0]").color);
    }

    [Theory]
    [InlineData(6, "0 1 1 3 3 3", "OBJ_SubScene6[1]")]
    [InlineData(7, "0 0 0 0 1 1 1 1 1 1 1 1 2 2 2 3 3 3 3 3 3", "OBJ_SubScene7[1]")]
    [InlineData(8, "1 1 0 1 0 1 1 0 1 0", "OBJ_SubScene8[1]")]
    [InlineData(10, "0 1 1 2 2 3 4 5 5 6 7 7", "OBJ_SubScene10[1]")]
    [InlineData(11, "8 0 1 4 7 8", "OBJ_SubScene11[1]")]
    [InlineData(14, "1 1 1 2 2 3 3 3 3 3 3 3", "OBJ_SubScene14[1]")]
    [InlineData(15, "0 0 0 0 1 2 2 2 3 3", "OBJ_SubScene15[1]")]
    [InlineData(18, "0 1 1 2 2 2 2 3 3 3", "OBJ_SubScene18[1]")]
    [InlineData(20, "0 0 1 1 1 1 1 1 1 2 2 2", "OBJ_ScenePanels[4]")]
    [InlineData(21, "0 0 0 0 0 1 2 2 2 2 2 2 3 3 3 3 3 3 3 4 4 4 4", "OBJ_ScenePanels[26]")]
    [InlineData(24, "0 0 0 1 1 1 2 2 3 4 4 4 5 6 6 7", "OBJ_SubScene24[1]")]
    public void Puzzles_ClearOnTheirAnswerAndNotOnANearMiss(int scene, string presses, string solvedView)
    {
        // 08 と 11 は前に余計な押下があっても最後の並びだけで判定する
        int[] buttons = presses.Split(' ').Select(int.Parse).ToArray();
        // All presses but the last leave the puzzle unsolved: percent stays 0 and nothing is
        // saved. For scenes 20 and 21 the solved view is another scene panel.
        Press(scene, buttons[..^1]);
        Assert.False(Shown(solvedView));
        Assert.Equal(0, Mgr.CalcPercent());
        Assert.False(ES2.Exists("SaveData"));

        // Press calls ChangingScene again before the last button, so the earlier input must
        // survive re-entering the scene; one solved puzzle counts 4 percent and writes the save.
        Press(scene, buttons[^1]);
        Assert.True(Shown(solvedView));
        Assert.Equal(4, Mgr.CalcPercent());
        Assert.True(ES2.Exists("SaveData"));
    }

    [Fact]
    public void StoryEvents_UseUpTheirItems()
    {
        // Each block presses a close-up's button, selects an item and uses it in another scene,
        // then checks that the item is UnUsable or moved to Usable2.
        Press(11, 9);
        Select(3);
        Press(0, 1);
        Assert.Equal(5, Mgr.SceneInt);
        Assert.Equal(UnUsable, Mgr.Items[3]);

        Press(26, 5);
        Select(2);
        Press(9, 0);
        Assert.True(Shown("OBJ_SubScene9[1]"));
        Assert.True(Shown("OBJ_SubScene0[1]"));
        // A negative button number goes to Buttoned without a scene change first.
        Mgr.Buttoned(-100);
        Assert.Equal(Usable2, Mgr.Items[0]);
        Assert.Equal(UnUsable, Mgr.Items[2]);

        Select(0);
        Press(22, 0);
        Assert.Equal(UnUsable, Mgr.Items[0]);
        Assert.True(Shown("OBJ_SubScene4[1]"));
        // At load only index 0 of these four panels is active, so the fourth alone being active
        // shows the event switched them.
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(0, 4).Select(i => Shown($"Gimmick22.OBJ_ImagePanels[{i}]")));

        Press(18, 4);
        Select(1);
        Mgr.ChangingScene(23);
        Mgr.Buttoned(0);
        // 0.2 s is 12 frames, short of Settle, so the eye's fade is caught part way: it starts
        // transparent and must already be above 0. Settle then lets it finish before the next
        // block.
        Headless.Run(0.2f);
        Assert.Equal(UnUsable, Mgr.Items[1]);
        Assert.True(Alpha("Gimmick23.OBJ_LeftEye") > 0f);
        Settle();

        Press(8, 2);
        Select(5);
        Mgr.Buttoned(-104);
        Assert.Equal(Usable2, Mgr.Items[4]);
        Assert.Equal(UnUsable, Mgr.Items[5]);
        Assert.Contains("Sound: SE Door (", Log.ToString());
        Assert.Contains("Sound: SE Present (", Log.ToString());
    }

    [Fact]
    public void Ending_OpensScene27WithTheBookAndHidesTheBars()
    {
        ReachEnding();

        Assert.Equal(27, Mgr.SceneInt);
        // Brusts is hidden at load, so its being shown marks the ending.
        Assert.True(Shown("Brusts"));
        Assert.False(Shown("OBJ_ItemSystem"));
        Assert.False(Shown("OBJ_HintSystem"));
        Assert.Contains("Sound: BGM bgmClear", Log.ToString());
    }

    [Fact]
    public void Hints_ShowTheHintForTheProgressThenTheHintAndAnswerAfterTheAd()
    {
        // Save(6) sets flag 6 only; after DataLoad the hint for that progress is panel 4, the text
        // reads 4%, and the bar's right anchor is the percent over 100, 0.04.
        Save(6);
        Mgr.DataLoad();
        Mgr.Hint();
        Assert.True(Shown("OBJ_HintWindows_Panel[4]"));
        Assert.True(Shown("OBJ_HintPercentPanel"));
        Assert.Equal("4%", On<Text>("OBJ_Tx_HintPercent").text);
        Assert.Equal(0.04f, On<RectTransform>("OBJ_Im_HintPercent").anchorMax.x, 3);

        // Argument 0 shows the hint alone, with the answer still hidden; 1 then shows the answer.
        Mgr.MovieForHint(0);
        Assert.True(Shown("OBJ_Hints_Panel[4]"));
        Assert.False(Shown("OBJ_Answers_ButtonCover[4]"));
        Assert.False(Shown("OBJ_Answers_Panel[4]"));
        Mgr.MovieForHint(1);
        Assert.True(Shown("OBJ_Answers_Panel[4]"));

        Mgr.HintWindowClose();
        Assert.False(Shown("OBJ_HintWindows_Panel[4]"));
        Assert.False(Shown("OBJ_HintPercentPanel"));
    }

    [Fact]
    public void Continue_RestoresFlagsItemsAndSubScenesWithoutPickupSounds()
    {
        Press(10, 8);
        Press(6, 0, 1, 1, 3, 3, 3);
        // Reload drops every object and coroutine and builds the scene again, keeping the save
        // file; mark holds the log length, so only lines after the restart are searched.
        Reload();
        int mark = Log.ToString().Length;
        Mgr.StartButton(false);
        Settle();

        // A pickup and a solved puzzle give 8; the item comes back as Usable1 with its window
        // shut, and no intro runs.
        Assert.Equal(8, Mgr.CalcPercent());
        Assert.Equal(Usable1, Mgr.Items[0]);
        Assert.True(Shown("OBJ_ItemButtons_Panel[0]"));
        Assert.False(Shown("OBJ_ItemWindows_Panel[0]"));
        Assert.True(Shown("OBJ_SubScene10[2]"));
        Assert.True(Shown("OBJ_SubScene6[1]"));
        Assert.False(Shown("OBJ_MessageWindow"));
        Assert.DoesNotContain("Sound: SE Item", Log.ToString()[mark..]);
    }

    [Fact]
    public void MiniGame_OfferAdFourSpotsAndTheEndingAgain()
    {
        ReachEnding();
        Mgr.Buttoned(2);
        Settle();
        Assert.True(Shown("OBJ_PanelGoToMiniGame"));
        // After Settle the offer panel's scale is back at 1.
        Assert.Equal(1f, Obj("OBJ_PanelGoToMiniGame").transform.localScale.x, 3);
        Mgr.Buttoned(5);
        Assert.False(Shown("OBJ_PanelGoToMiniGame"));

        // Pressing 2, then 3, in the ending starts the mini game at scene 0 with its last panel,
        // its manual and the hint bar.
        Press(27, 2, 3);
        Assert.Equal(0, Mgr.SceneInt);
        Assert.True(Shown("MiniGame.MiniGamePanel[5]"));
        Assert.True(Shown("OBJ_MiniGameManualWindow.OBJ_ManualPanel[0]"));
        Assert.True(Shown("OBJ_HintSystem"));

        MiniGame miniGame = On<MiniGame>("GameMgr");
        miniGame.MGDiscover(0);
        miniGame.MGDiscover(1);
        miniGame.MGDiscover(2);
        Assert.True(Shown("MiniGame.ImageMaru[2]"));
        Mgr.Hint();
        // Three of the four spots found gives 3/4 in the mini game's own hint text.
        Assert.Equal("3/4", On<Text>("OBJ_Tx_HintPercent_MG").text);
        Mgr.HintWindowClose();

        // -106 finds the fourth spot, and Settle lets the game return to scene 27.
        Mgr.Buttoned(-106);
        Settle();
        Assert.True(Shown("MiniGame.ImageMaru[3]"));
        Assert.Equal(27, Mgr.SceneInt);
    }

    [Fact]
    public void Menu_SlidesOpensPanelsAndGoesBackToTheTitle()
    {
        MenuControler menu = On<MenuControler>("GameMgr");
        menu.MenuOpen();
        Settle();
        Assert.True(Shown("MenuControler.MenuWindow"));
        Assert.Equal(106 + Screen.width * 0.65f, Obj("MenuControler.MenuPanel").transform.position.x);
        menu.LicencesButton();
        menu.QuitPanelButton();
        Assert.True(Shown("MenuControler.LicencesPanel"));
        Assert.True(Shown("MenuControler.quitPanel"));
        // Closing hides the window at once, but the two panels are hidden only after Settle.
        menu.MenuClose();
        Assert.False(Shown("MenuControler.MenuWindow"));
        Settle();
        Assert.False(Shown("MenuControler.LicencesPanel"));
        Assert.False(Shown("MenuControler.quitPanel"));

        NewGame();
        GameObject title = Obj("OBJ__TitlePanel");
        menu.TitleButton();
        Settle();
        Assert.Contains("AdMob: interstitial shown and closed", Log.ToString());
        Assert.Contains("Sound: BGM bgm stopped", Log.ToString());
        // NotSame shows that the title button reloaded the scene, since the title panel is a new
        // object.
        Assert.NotSame(title, Obj("OBJ__TitlePanel"));
        Assert.True(Shown("OBJ__TitlePanel"));
    }

    [Fact]
    public void Share_TakesAScreenshotAndSharesTextUrlAndImage()
    {
        On<ShareController>("GameMgr").Share();
        Settle();

        // The screenshot lands in the test's own save folder, and the share line gives its path
        // and byte size.
        string image = Path.Combine(Application.persistentDataPath, "image.png");
        Assert.True(File.Exists(image));
        Assert.Contains(" https://social.example/posts/escape-nursery image " + image + " (", Log.ToString());
    }

    [Fact]
    public void ReviewAndPrivacy_OpenTheirUrls()
    {
        Mgr.ReviewButton();
        Mgr.PrivacyPolicy();
        Assert.Contains("Application.OpenURL: market://details?id=", Log.ToString());
        Assert.Contains("Application.OpenURL: https://privacy-policy.example/", Log.ToString());
    }

    [Fact]
    public void Sound_RegistersEveryKeyTheGamePlays()
    {
        foreach (string key in new[] { "Door", "kachi", "Item", "ButtonPushed", "Present", "DoorClosing", "ChickCrying", "bikkuri", "pinpon" })
        {
            Sound.PlaySe(key);
        }
        Sound.PlayBgm("bgm");
        Sound.PlayBgm("bgmClear");
        Assert.DoesNotContain("Warning", Log.ToString());
        Assert.Contains("Sound: SE pinpon (1132 (online-audio-converter.com))", Log.ToString());
    }

    [Fact]
    public void Decorations_SwaySlidePulseAndSizeTheText()
    {
        RectTransform block = On<RectTransform>("Block");
        RectTransform arrow = On<RectTransform>("Arrow");
        RectTransform chick = On<RectTransform>("Gimmick22.OBJ_hiyokoImage");
        float[] blockX = new float[40];
        float[] arrowX = new float[40];
        Vector3 still = chick.localScale;
        // Over 40 frames the block keeps an anchor width of 1 while it moves, taking more than 30
        // distinct positions.
        for (int i = 0; i < 40; i++)
        {
            Headless.Frame();
            blockX[i] = block.anchorMin.x;
            arrowX[i] = arrow.anchorMin.x;
            Assert.Equal(1f, block.anchorMax.x - block.anchorMin.x, 4);
        }
        Assert.True(blockX.Distinct().Count() > 30);
        float last = block.anchorMin.x;
        // 1200 more frames, 20 s of game time, never move it more than 0.02 in one frame.
        for (int i = 0; i < 1200; i++)
        {
            Headless.Frame();
            Assert.InRange(block.anchorMin.x - last, -0.02f, 0.02f);
            last = block.anchorMin.x;
        }
        // The arrow spans 0 to 0.05 within the 40 frames.
        Assert.Equal(0f, arrowX.Min(), 4);
        Assert.Equal(0.05f, arrowX.Max(), 4);
        Assert.Equal(still, chick.localScale);

        // The chick's scale stays still until scene 22 is shown, then changes within 0.1 s, six
        // frames.
        Mgr.ChangingScene(22);
        Headless.Run(0.1f);
        Assert.NotEqual(still, chick.localScale);
        Assert.Equal(1920 / 7 / 4, On<Text>("OBJ_MessageWindow.OBJ_Texts[0]").fontSize);
    }
}
