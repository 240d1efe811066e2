/*
 * Tests the game manager's rules: the hint number worked out from saved progress flags and from
 * discoveries in the mini game, the completion percentage, doors refusing a wrong item, item
 * button highlighting, the save file staying unchanged during the mini game, and when spot 3
 * counts. Each save-based check writes flags with Save and reloads them with DataLoad before
 * reading a result.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameMgrHoikuen.ItemStatus;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void HintOrder_FollowsProgressAndInTheMiniGameItsSpots()
    {
        int[] order = { 0, 2, 3, 6, 7, 1, 4, 10, 11, 17, 13, 15, 18, 19, 21, 22 };
        // The bound is inclusive, so i runs from 0 (empty save, hint 0) to 16 (every flag, hint
        // 16).
        for (int i = 0; i <= order.Length; i++)
        {
            Save(order[..i]);
            Mgr.DataLoad();
            Assert.Equal(i, Mgr.CalcHintNum());
        }
        // 飛ばした段階の古いヒントには戻らない
        Save(6);
        Mgr.DataLoad();
        Assert.Equal(4, Mgr.CalcHintNum());

        StartMiniGame();
        MiniGame miniGame = On<MiniGame>("GameMgr");
        // The hint follows which spots are found, not how many: spots 0, 1, 2 give 19, 18, 20.
        Assert.Equal(17, Mgr.CalcHintNum());
        miniGame.MGDiscover(0);
        Assert.Equal(19, Mgr.CalcHintNum());
        miniGame.MGDiscover(1);
        Assert.Equal(18, Mgr.CalcHintNum());
        miniGame.MGDiscover(2);
        Assert.Equal(20, Mgr.CalcHintNum());
    }

    [Fact]
    public void Percent_CountsTheFirst24FlagsRoundedDown()
    {
        // Six of the first 24 flags is 6/24, or 25 percent.
        Save(0, 1, 2, 3, 4, 5);
        Mgr.DataLoad();
        Assert.Equal(25, Mgr.CalcPercent());
        // Flags past 23 add nothing, so this gives 0 and all 26 give 100.
        Save(24, 25);
        Mgr.DataLoad();
        Assert.Equal(0, Mgr.CalcPercent());
        Save(Enumerable.Range(0, 26).ToArray());
        Mgr.DataLoad();
        Assert.Equal(100, Mgr.CalcPercent());
    }

    [Fact]
    public void Doors_StayClosedWithAWrongItem()
    {
        Press(10, 8);
        Select(0);
        Press(0, 1);
        Assert.Equal(0, Mgr.SceneInt);
        Press(5, 1);
        Assert.Equal(5, Mgr.SceneInt);
        // Splitting the log on the sound name yields one more piece than matches, hence the minus
        // one.
        Assert.Equal(2, Log.ToString().Split("Sound: SE DoorClosing").Length - 1);
        // The wrong item stays in its first usable state.
        Assert.Equal(Usable1, Mgr.Items[0]);
    }

    [Fact]
    public void ItemButton_SelectsSwitchesOpensAndDeselects()
    {
        Press(10, 8);
        Press(18, 4);
        Image first = On<Image>("OBJ_ItemButtons_Panel[0]");
        Image second = On<Image>("OBJ_ItemButtons_Panel[1]");
        Color yellow = new Color(1f, 1f, 0.3f);
        Color grey = new Color(0.8f, 0.8f, 0.8f);

        Mgr.ItemWindowClose(0);
        Mgr.ItemWindowClose(1);
        Select(0);
        Select(1);
        Assert.Equal(grey, first.color);
        Assert.Equal(yellow, second.color);
        // Selecting the already chosen item opens its window and greys its button.
        Select(1);
        Assert.True(Shown("OBJ_ItemWindows_Panel[1]"));
        Assert.Equal(grey, second.color);

        Mgr.ItemWindowClose(1);
        Select(0);
        Select(-1);
        Assert.Equal(grey, first.color);
        Assert.False(Shown("OBJ_ItemWindows_Panel[0]"));
    }

    [Fact]
    public void MiniGame_SavesNothing()
    {
        Press(10, 8);
        string save = Path.Combine(Application.persistentDataPath, "SaveData");
        StartMiniGame();
        // The file is read after the mini game starts, so only later steps are compared.
        string before = File.ReadAllText(save);
        Press(11, 9);
        On<MiniGame>("GameMgr").MGDiscover(0);
        Assert.Equal(before, File.ReadAllText(save));
    }

    [Fact]
    public void Spot3_CountsOnlyInTheMiniGameWhileItem6IsInItsSecondState()
    {
        Mgr.ItemStatusChange(6, Usable2);
        Mgr.Buttoned(-106);
        Assert.False(Shown("MiniGame.ImageMaru[3]"));

        StartMiniGame();
        Mgr.ItemStatusChange(6, Usable1);
        Mgr.Buttoned(-106);
        Assert.False(Shown("MiniGame.ImageMaru[3]"));
        Mgr.ItemStatusChange(6, Usable2);
        Mgr.Buttoned(-106);
        Assert.True(Shown("MiniGame.ImageMaru[3]"));
    }
}
