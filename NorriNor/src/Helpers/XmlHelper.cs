using System;
using System.IO;
using System.Xml.Serialization;
using MToolkit.Log;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Reads and writes the program's local data files (settings, users, contacts, history) as XML
    /// through XmlSerializer.
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// The object stored at path, or null (default) when the file is missing or does not hold a
        /// T.
        /// </summary>
        public static T Read<T>(string path)
        {
            if (!File.Exists(path))
                return default(T);
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError("XmlHelper.Read " + path + ": " + ex.Message);
                return default(T);
            }
        }

        /// <summary>
        /// Replaces the file at path with obj. The folder must exist.
        /// </summary>
        public static void Write<T>(T obj, string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                new XmlSerializer(typeof(T)).Serialize(fs, obj);
            }
        }
    }
}
