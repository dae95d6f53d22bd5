// Small working replacement of the I2 localization package: terms and their English texts come from
// Resources/I2Terms.csv (first line "Key,English", then one term a line). Setting a Localize
// component's Term sets its Text at once.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> terms;

        /// <summary>The term's text, or null for an unknown term.</summary>
        public static string GetTranslation(string term)
        {
            if (terms == null) Load();
            string text;
            return terms.TryGetValue(term, out text) ? text : null;
        }

        static void Load()
        {
            string[] lines = Resources.Load<TextAsset>("I2Terms").text.Replace("\r", "").Split('\n');
            terms = new Dictionary<string, string>();
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i] == "") continue;
                string[] row = lines[i].Split(',');
                terms[row[0]] = row[1];
            }
        }
    }

    /// <summary>Shows its term's translation on its GameObject's Text.</summary>
    public class Localize : MonoBehaviour
    {
        public string Term
        {
            set
            {
                string translation = LocalizationManager.GetTranslation(value);
                if (translation != null) GetComponent<Text>().text = translation;
            }
        }
    }
}
