using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Localization
{
    /// <summary>
    /// English texts from strings_en.json (key to text, {0} where the caller passes a value). An
    /// unknown key gives the key itself.
    /// </summary>
    public class LocalizationManager : TSingleton<LocalizationManager>
    {
        private readonly Dictionary<string, string> texts;

        public LocalizationManager()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "data", "strings_en.json");
            texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
        }

        public string GetLocalizedValue(string key, params object[] args)
        {
            string text;
            if (!texts.TryGetValue(key, out text))
            {
                return key;
            }
            return string.Format(text, args);
        }

        public string GetLocalizedValue(LocalizationKey key, params object[] args)
        {
            return GetLocalizedValue(key.ToString(), args);
        }
    }
}
