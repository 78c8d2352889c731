/*
 * Looks up localised text by key in the localisation data that ships with the game (one
 * "key = text" pair a line) and formats it with the given arguments. A key without text is
 * returned as it is.
 */
namespace RaldaNo.Localisation.Components
{
    using System.Collections.Generic;
    using System.IO;

    public class I18nManager
    {
        static Dictionary<string, string> texts;

        public static string __(string key, params object[] args)
        {
            if (texts == null) texts = Load();
            if (key == null || !texts.ContainsKey(key)) return key;
            return args.Length == 0 ? texts[key] : string.Format(texts[key], args);
        }//--------------------------------------------------------------------------------------

        static Dictionary<string, string> Load()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            using (StreamReader reader = new StreamReader(typeof(I18nManager).Assembly.GetManifestResourceStream("Localisation.txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int separator = line.IndexOf(" = ");
                    if (separator > 0) result[line.Substring(0, separator)] = line.Substring(separator + 3).Replace("\\n", "\n");
                }
            }
            return result;
        }//--------------------------------------------------------------------------------------
    }
}
