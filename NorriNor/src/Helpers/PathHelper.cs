/*
 * Returns the current user's roaming application data folder as given by
 * Environment.GetFolderPath.
 */
using System;

namespace NorriNor.Helpers
{
    class PathHelper
    {
        public static string GetApplicationDataPath()
        {
            string userDataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return userDataPath;
        }
    }
}
