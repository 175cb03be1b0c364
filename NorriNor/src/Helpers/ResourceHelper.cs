using System.Windows;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Texts of the current language. The language dictionary (/Lang/{language}.xaml) is the first
    /// merged dictionary of the application resources, swapped when the language changes, so each
    /// call reads the dictionary in force; a key the dictionary lacks, or no dictionary, shows as
    /// the key itself.
    /// </summary>
    public class ResourceHelper
    {
        /// <summary>
        /// 根据Key获取当前语言的文字
        /// </summary>
        public static string LoadLanFromKey(string key)
        {
            var resources = Application.Current?.Resources;
            if (resources != null && resources.MergedDictionaries.Count > 0 && key != null
                && resources.MergedDictionaries[0].Contains(key) && resources.MergedDictionaries[0][key] is string text)
                return text;
            return key;
        }
    }
}
