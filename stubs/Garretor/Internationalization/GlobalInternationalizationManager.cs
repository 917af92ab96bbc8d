// Stand-in for the maker's framework (Garretor.Internationalization): the texts of the current
// culture, read from the product's language data Language/<culture>.json in the program's folder.
using Newtonsoft.Json.Linq;
using System;
using System.IO;

namespace Garretor.Internationalization
{
    public static class GlobalInternationalizationManager
    {
        public static LanguagePack Language { get; } = new LanguagePack();
    }

    public class LanguagePack
    {
        private volatile JObject _data;

        /// <summary>
        /// Raised after a culture is loaded, with that culture.
        /// </summary>
        public event EventHandler<string> OnLanguageChanged;

        /// <summary>
        /// Reads Language/&lt;culture&gt;.json from the program's folder, then raises OnLanguageChanged.
        /// </summary>
        public void Load(string culture)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", culture + ".json");
            _data = JObject.Parse(File.ReadAllText(file));
            // Each screen hears of the change, even when one that is gone fails to.
            foreach (EventHandler<string> handler in OnLanguageChanged?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    handler(this, culture);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// The text at the path of nested objects; "" where the path is missing or nothing is loaded.
        /// </summary>
        public string Get(params string[] path)
        {
            JToken token = _data;
            foreach (string key in path)
            {
                token = (token as JObject)?[key];
            }
            return token is JValue value && value.Value != null ? value.ToString() : string.Empty;
        }
    }
}
