/*
 * Registers background music and sound-effect keys with the Sound class at Start, mapping each key
 * to a resource name. Keys such as ButtonPushed, ChickCrying, bikkuri and pinpon are the ones the
 * other scripts here pass to Sound.PlaySe.
 */
using UnityEngine;

public class SoundMgr : MonoBehaviour
{
    void Start()
    {
        Sound.LoadBgm("bgm", "11062");
        Sound.LoadBgm("bgmClear", "10575");

        Sound.LoadSe("Door", "751");
        Sound.LoadSe("kachi", "1119");
        Sound.LoadSe("Item", "640");
        Sound.LoadSe("ButtonPushed", "512 (online-audio-converter.com)");
        Sound.LoadSe("Present", "018");
        Sound.LoadSe("DoorClosing", "door-wood-knock1 (online-audio-converter.com)");
        Sound.LoadSe("ChickCrying", "chick-cry1 (online-audio-converter.com)");
        Sound.LoadSe("bikkuri", "527 (online-audio-converter.com)");
        Sound.LoadSe("pinpon", "1132 (online-audio-converter.com)");
    }

    }
