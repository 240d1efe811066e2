/*
 * Takes a screenshot and shares it with a fixed message and URL through SocialConnector. If no
 * image file appears in time, it shares the text and URL alone.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ShareController : MonoBehaviour
{
    int waitCount=0;

    public void Share()
    {
        StartCoroutine (_Share());
    }

    public IEnumerator _Share()
    {
        waitCount = 0;
        string imgPath = Application.persistentDataPath + "/image.png";
        Debug.Log(File.Exists(imgPath));
        // Removes the previous capture first, so the File.Exists poll below only sees the new one.
        // File.Delete does nothing when the file is absent.
        File.Delete(imgPath);

        Debug.Log(Application.persistentDataPath);

        // スクリーンショットを撮る
        ScreenCapture.CaptureScreenshot("image.png");

        Debug.Log(File.Exists(imgPath));
        Debug.Log(imgPath);

        // スクリーンショットが撮られるまで待つ
        while (true) {
            // Up to ten polls, each waiting 0.1 s and then one frame, give the capture about a
            // second.
            if (File.Exists(imgPath)|| waitCount>=10) break;

        Debug.Log(File.Exists(imgPath));
            yield return new WaitForSeconds(0.1f);

            waitCount++;
            yield return null;
        }

        string text = "【新作】無料脱出ゲーム　保育園からの脱出　クリアー！";
        string url = "https://store.example/apps/escape-nursery";
url = "https://social.example/posts/escape-nursery";

        // Checked again because the loop also exits when the ten polls run out.
        if (!File.Exists(imgPath)) {
            // スクリーンショットが取れていない時はテキストとURLだけ共有
            SocialConnector.Share(text, url);
        } else {
        // 画像も含めて共有
            SocialConnector.Share(text, url, imgPath);
        }
    }
}   
