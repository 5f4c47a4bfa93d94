// Stands in for Easy Save 2: each named entry is one file under Application.persistentDataPath,
// written and read as JSON by field (public fields, as Unity serialises them).
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public static class ES2
{
    static readonly JsonSerializerOptions _Options = new JsonSerializerOptions
    {
        IncludeFields = true,
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
    };

    static string PathOf(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }

    public static bool Exists(string name)
    {
        return File.Exists(PathOf(name));
    }

    public static void Rename(string oldName, string newName)
    {
        File.Move(PathOf(oldName), PathOf(newName), true);
    }

    public static void Delete(string name)
    {
        File.Delete(PathOf(name));
    }

    public static T Load<T>(string name)
    {
        return JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(name)), _Options);
    }

    public static void Save<T>(T data, string name, ES2Settings settings)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(PathOf(name), JsonSerializer.Serialize(data, _Options));
    }
}
