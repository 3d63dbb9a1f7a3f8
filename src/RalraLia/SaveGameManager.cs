using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace RalraLia
{
    /// <summary>
    /// Keeps each registered module's data as JSON in PlayerPrefs, one key per module. Load hands
    /// every module its saved text, or "" when it has none.
    /// </summary>
    public class SaveGameManager : Singleton<SaveGameManager>
    {
        private readonly Dictionary<string, ISaveData> modules = new Dictionary<string, ISaveData>();

        public void RegisterMandatoryData(string key, ISaveData data)
        {
            modules[key] = data;
        }

        // Every caller passes (true, true); there is only local storage here.
        public void Load(bool local, bool cloud)
        {
            foreach (KeyValuePair<string, ISaveData> module in modules)
            {
                module.Value.SetData(PlayerPrefs.GetString(module.Key, ""));
            }
        }

        public void Save(bool local, bool cloud)
        {
            foreach (KeyValuePair<string, ISaveData> module in modules)
            {
                object data = module.Value.GetData();
                if (data != null)
                {
                    PlayerPrefs.SetString(module.Key, JsonConvert.SerializeObject(data));
                }
            }
            PlayerPrefs.Save();
        }
    }
}
