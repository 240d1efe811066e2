// Replacement for the Easy Save plug-in (ES2), written from its callers: one file under
// Application.persistentDataPath for each name ("SaveData"), holding each tag's array as JSON. Saving
// one tag keeps the others.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    public static void Save<T>(T[] data, string identifier)
    {
        Dictionary<string, JsonElement> tags = Read(identifier);
        tags[Tag(identifier)] = JsonSerializer.SerializeToElement(data);
        File.WriteAllText(PathOf(identifier), JsonSerializer.Serialize(tags));
    }

    public static T[] LoadArray<T>(string identifier) => Read(identifier)[Tag(identifier)].Deserialize<T[]>();

    public static bool Exists(string identifier) => File.Exists(PathOf(identifier));

    public static void Delete(string identifier) => File.Delete(PathOf(identifier));

    // "SaveData?tag=Flags" は SaveData ファイルの Flags タグ
    static string PathOf(string identifier) => Path.Combine(Application.persistentDataPath, identifier.Split("?tag=")[0]);

    static string Tag(string identifier) => identifier.Split("?tag=")[1];

    static Dictionary<string, JsonElement> Read(string identifier) =>
        File.Exists(PathOf(identifier))
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(PathOf(identifier)))
            : new Dictionary<string, JsonElement>();
}
