// Stand-in for the SocialConnector plug-in, the phone's share sheet: prints what would be shared.
using System.IO;
using UnityEngine;

public static class SocialConnector
{
    public static void Share(string text, string url) => Debug.Log("SocialConnector: " + text + " " + url);

    public static void Share(string text, string url, string textureUrl) =>
        Debug.Log("SocialConnector: " + text + " " + url + " image " + textureUrl + " (" + new FileInfo(textureUrl).Length + " bytes)");
}
