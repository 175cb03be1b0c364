/*
 * Saves and loads the LastLoginModel singleton as XML at IxvoVoData\LastNumber.data under the
 * application data path. Loading replaces the singleton and, when the read yields null,
 * substitutes a fresh model, so Instance is not null afterwards.
 */
using CallService;
using MToolkit.Log;
using NorriNor.Helpers;
using NorriNor.Models;

namespace NorriNor.Services
{
    class LastSettingsDPLService
    {
        public static void SaveLastNumber()
        {
            string path = PathHelper.GetApplicationDataPath() + "\\IxvoVoData\\LastNumber.data";
            XmlHelper.Write(LastLoginModel.Instance, path);
        }

        public static void ReadLastNumber()
        {
            string path = PathHelper.GetApplicationDataPath() + "\\IxvoVoData\\LastNumber.data";
            LastLoginModel.Instance = XmlHelper.Read<LastLoginModel>(path);
            if(LastLoginModel.Instance == null)
            {
                LastLoginModel.Instance = new LastLoginModel();
            }
        }
    }
}
