using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Texts of the current language. The language dictionary (/Lang/{language}.xaml) is the first
    /// merged dictionary of the application resources, swapped when the language changes, so each
    /// call reads the dictionary in force.
    /// </summary>
    public class ResourceHelper
    {
        /// <summary>
        /// 根据Key获取当前语言的文字
        /// </summary>
        public static string LoadLanFromKey(string key)
        {
            return LoadLanFromKey(CurrentDictionary(), key);
        }

        /// <summary>
        /// The text of a key in a language dictionary; a key the dictionary lacks, or no
        /// dictionary, shows as the key itself.
        /// </summary>
        public static string LoadLanFromKey(IDictionary dictionary, string key)
        {
            if (dictionary != null && key != null && dictionary.Contains(key) && dictionary[key] is string text)
                return text;
            return key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IDictionary CurrentDictionary()
        {
            var resources = Application.Current?.Resources;
            if (resources == null || resources.MergedDictionaries.Count == 0)
                return null;
            return resources.MergedDictionaries[0];
        }
    }
}
