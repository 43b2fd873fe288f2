// Stand-in for the SmartLocalization asset (texts by key, per language): reads
// Resources/Localization/Language.<code>.txt, one "key=value" a line, for the language stored in
// PlayerPrefs "Language" ("en" when none, or when that language has no file).
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null) instance = new LanguageManager();
                return instance;
            }
        }

        string requestedCode;                 // the code the texts were loaded for
        string loadedFrom;                    // Resources.root at that time
        string loadedCode = "en";             // the file actually read
        Dictionary<string, string> texts = new Dictionary<string, string>();

        public string LoadedLanguage { get { Refresh(); return loadedCode; } }
        public string CurrentlyLoadedCulture { get { return LoadedLanguage; } }

        public void ChangeLanguage(string languageCode)
        {
            PlayerPrefs.SetString("Language", languageCode);
            Refresh();
        }

        // The text for the key, or the key itself when it has none.
        public string GetTextValue(string key)
        {
            Refresh();
            string value;
            return key != null && texts.TryGetValue(key, out value) && value.Length > 0 ? value : key;
        }

        public bool HasKey(string key)
        {
            Refresh();
            return key != null && texts.ContainsKey(key);
        }

        // Reloads when the language in PlayerPrefs (or the Resources folder) has changed.
        void Refresh()
        {
            string code = PlayerPrefs.GetString("Language", "");
            if (code == "") code = "en";
            if (code == requestedCode && Resources.root == loadedFrom) return;
            requestedCode = code;
            loadedFrom = Resources.root;

            TextAsset file = Resources.Load<TextAsset>("Localization/Language." + code);
            loadedCode = code;
            if (file == null && code != "en")
            {
                file = Resources.Load<TextAsset>("Localization/Language.en");
                loadedCode = "en";
            }
            texts = Parse(file == null ? "" : file.text);
        }

        static Dictionary<string, string> Parse(string content)
        {
            var result = new Dictionary<string, string>();
            foreach (string raw in content.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                int eq = line.IndexOf('=');
                if (eq <= 0) continue;
                result[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
            }
            return result;
        }
    }
}
