// Small working replacement of the I2 localization package: terms and their translations come from
// Resources/I2Terms.csv (first line "Key,English,...", then one term a line; an empty or missing
// cell falls back to English). Setting a Localize component's Term sets its Text at once.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage = "English";

        static List<string> languages;
        static Dictionary<string, string[]> terms;

        /// <summary>The term's text in the current language, or null for an unknown term.</summary>
        public static string GetTranslation(string term)
        {
            if (terms == null) Load();
            string[] row;
            if (!terms.TryGetValue(term, out row)) return null;
            int column = languages.IndexOf(CurrentLanguage);
            if (column < 1 || column >= row.Length || row[column] == "") column = 1;
            return row[column];
        }

        static void Load()
        {
            string[] lines = Resources.Load<TextAsset>("I2Terms").text.Replace("\r", "").Split('\n');
            languages = new List<string>(lines[0].Split(','));
            terms = new Dictionary<string, string[]>();
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i] == "") continue;
                string[] row = lines[i].Split(',');
                terms[row[0]] = row;
            }
        }
    }

    /// <summary>Shows its term's translation on its GameObject's Text.</summary>
    public class Localize : MonoBehaviour
    {
        string term;

        public string Term
        {
            get { return term; }
            set
            {
                term = value;
                string translation = LocalizationManager.GetTranslation(term);
                if (translation != null) GetComponent<Text>().text = translation;
            }
        }
    }
}
