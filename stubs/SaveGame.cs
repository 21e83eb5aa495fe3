// Small replacement for the save-game asset's SaveGame (BayatGames.SaveGameFree, not served by any
// registry): one JSON file a key under Application.persistentDataPath.
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static string PathOf(string identifier) => Path.Combine(Application.persistentDataPath, identifier + ".json");

        public static void Save<T>(string identifier, T obj)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(PathOf(identifier), JsonSerializer.Serialize(obj));
        }

        /// <summary>
        /// A key never saved gives defaultValue.
        /// </summary>
        public static T Load<T>(string identifier, T defaultValue) =>
            File.Exists(PathOf(identifier)) ? JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(identifier))) : defaultValue;
    }
}
