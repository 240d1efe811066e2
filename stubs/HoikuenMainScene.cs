// Stand-in for the Unity scene HoikuenMainScene, which SceneManager.LoadScene("HoikuenMainScene")
// loads. It creates the manager object with the game's scripts and, for every [SerializeField]
// field, the objects or blank placeholder sprites it names, set by reflection as Unity does. Each
// object is named after its field and index, and is shown or hidden at load as the scripts expect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class HoikuenMainScene
{
    // 同じオブジェクトに載るスクリプト（GetComponent で互いを探す）
    static readonly Type[] ManagerScripts =
    {
        typeof(GameMgrHoikuen), typeof(Gimmick06), typeof(Gimmick07), typeof(Gimmick08), typeof(Gimmick10),
        typeof(Gimmick11), typeof(Gimmick14), typeof(Gimmick15), typeof(Gimmick18), typeof(Gimmick20),
        typeof(Gimmick21), typeof(Gimmick22), typeof(Gimmick23), typeof(Gimmick24), typeof(MiniGame),
        typeof(MenuControler), typeof(ShareController), typeof(SoundMgr),
    };

    // リストの長さ（コードが添字で使う数）。ここにないサブシーンは 2、アイテムのリストは 7
    static readonly Dictionary<string, int> Counts = new Dictionary<string, int>
    {
        { "OBJ_ScenePanels", 28 },
        { "OBJ_SubScene8", 3 }, { "OBJ_SubScene9", 3 }, { "OBJ_SubScene10", 3 },
        { "OBJ_SubScene11", 3 }, { "OBJ_SubScene18", 3 }, { "OBJ_SubScene24", 3 },
        { "OBJ_HintWindows_Panel", 21 }, { "OBJ_Hints_Panel", 21 }, { "OBJ_Answers_Panel", 21 }, { "OBJ_Answers_ButtonCover", 21 },
        { "Gimmick06.OBJ_Gimmicks", 5 }, { "Gimmick07.OBJ_Gimmicks", 4 }, { "Gimmick10.OBJ_Gimmicks", 8 },
        { "Gimmick14.OBJ_Gimmicks", 4 }, { "Gimmick15.OBJ_Gimmicks", 4 }, { "Gimmick18.OBJ_Gimmicks", 4 },
        { "Gimmick20.OBJ_Gimmicks", 3 }, { "Gimmick21.OBJ_Gimmicks", 5 }, { "Gimmick24.OBJ_Gimmicks", 8 },
        { "Gimmick15.Sprites", 5 }, { "Gimmick18.Sprites", 4 }, { "Gimmick24.Sprites", 3 },
        { "OBJ_ImagePanels", 4 }, { "MiniGamePanel", 6 }, { "VanishGamePanel", 4 }, { "ImageMaru", 4 },
        { "OBJ_Texts", 3 }, { "OBJ_ManualWindow.OBJ_ManualPanel", 3 }, { "OBJ_MiniGameManualWindow.OBJ_ManualPanel", 2 },
    };

    static readonly string[] TextFields =
    {
        "OBJ_Tx_HintPercent", "OBJ_Tx_HintPercent_MG", "OBJ_Texts", "Gimmick07.OBJ_Gimmicks", "Gimmick20.OBJ_Gimmicks",
    };

    // Image（と Text）のほかに要るコンポーネント
    static readonly Dictionary<string, Type> Extra = new Dictionary<string, Type>
    {
        { "Camera", typeof(Camera) }, { "OBJ_MessageWindow", typeof(MessageWindow) },
        { "OBJ_ManualWindow", typeof(ManualWindow) }, { "OBJ_MiniGameManualWindow", typeof(ManualWindow) },
        { "OBJ_AdmobInterstitial", typeof(AdMob_Interstitial) }, { "OBJ_AdMob", typeof(AdMob) },
        { "OBJ_ItemButtons_Panel", typeof(Button) }, { "OBJ_hiyokoImage", typeof(HiyokoImageMove) },
        { "OBJ_Texts", typeof(getProperFontSize) },
    };

    // コードが表示するだけのものは最初は非表示
    static readonly string[] Hidden =
    {
        "OBJ_ScenePanels", "OBJ_LoadButton", "OBJ_ItemButtons_Panel", "OBJ_ItemWindows_Panel", "OBJ_HintWindows_Panel", "OBJ_Hints_Panel", "OBJ_Answers_Panel", "OBJ_HintPercentPanel",
        "OBJ_HintPercentPanel_MG", "MenuWindow", "LicencesPanel", "quitPanel", "MiniGamePanel", "ImageMaru",
        "OBJ_PanelGoToMiniGame", "Brusts", "OBJ_ManualWindow", "OBJ_MiniGameManualWindow", "OBJ_ManualPanel", "OBJ_BikkuriImage",
    };

    // 最初の要素だけ表示
    static readonly string[] FirstOnly = { "OBJ_SubScene", "OBJ_Texts", "OBJ_ImagePanels" };

    // フェードで現れるものは最初は透明
    static readonly string[] Transparent =
    {
        "OBJ_MessagePanel", "OBJ_Texts", "OBJ_hiyokoImage", "OBJ_LeftEye", "OBJ_RightEye",
        "Gimmick10.OBJ_Gimmicks", "Gimmick15.OBJ_Gimmicks", "Gimmick18.OBJ_Gimmicks", "Gimmick24.OBJ_Gimmicks",
    };

    public static void Build()
    {
        GameObject manager = new GameObject("GameMgr");
        Queue<MonoBehaviour> toFill = new Queue<MonoBehaviour>(ManagerScripts.Select(t => (MonoBehaviour)manager.AddComponent(t)));
        // 同じ名前のフィールドは同じオブジェクトを指す（OBJ_GameMgr、OBJ_ManualWindow）
        Dictionary<string, GameObject> singles = new Dictionary<string, GameObject> { { "OBJ_GameMgr", manager } };

        while (toFill.Count > 0)
        {
            MonoBehaviour behaviour = toFill.Dequeue();
            string prefix = behaviour is GameMgrHoikuen ? ""
                : behaviour.gameObject == manager ? behaviour.GetType().Name + "." : behaviour.gameObject.name + ".";
            foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Only fields marked SerializeField are filled here, while Unity also serializes
                // public fields that lack the attribute.
                if (!field.IsDefined(typeof(SerializeField))) continue;
                string key = prefix + field.Name;
                int count = Counts.TryGetValue(key, out int n) || Counts.TryGetValue(field.Name, out n) ? n
                    : field.Name.StartsWith("OBJ_SubScene") ? 2 : 7;
                if (field.FieldType == typeof(GameObject))
                {
                    if (field.Name == "OBJ_MotherWindow") singles[field.Name] = behaviour.gameObject;
                    else if (!singles.ContainsKey(field.Name)) singles[field.Name] = Make(key, field.Name, 0, toFill);
                    field.SetValue(behaviour, singles[field.Name]);
                }
                else if (field.FieldType == typeof(List<GameObject>))
                {
                    field.SetValue(behaviour, Enumerable.Range(0, count).Select(i => Make(key + "[" + i + "]", field.Name, i, toFill)).ToList());
                }
                else if (field.FieldType == typeof(List<Sprite>))
                {
                    // Each sprite is a blank object holding only its name, while a Unity sprite
                    // carries a texture and a rect.
                    field.SetValue(behaviour, Enumerable.Range(0, count).Select(i => new Sprite { name = key + "[" + i + "]" }).ToList());
                }
            }
        }

        // 飾り
        new GameObject("Block").AddComponent<Gimmick01>();
        new GameObject("Arrow").AddComponent<YajirushiMove>();
    }

    static GameObject Make(string name, string field, int index, Queue<MonoBehaviour> toFill)
    {
        GameObject obj = new GameObject(name);
        string key = name.Split('[')[0];
        Graphic graphic = TextFields.Contains(key) || TextFields.Contains(field) ? obj.AddComponent<Text>() : obj.AddComponent<Image>();
        if (Transparent.Contains(key) || Transparent.Contains(field)) graphic.color = new Color(1f, 1f, 1f, 0f);
        if (Extra.TryGetValue(field, out Type extra) && obj.AddComponent(extra) is MonoBehaviour behaviour) toFill.Enqueue(behaviour);
        obj.SetActive(!Hidden.Contains(field) && !(index > 0 && FirstOnly.Any(field.StartsWith)));
        return obj;
    }
}
