/*
 * Keeps static lists of camera, speaker and microphone names, plus the default speaker and
 * microphone. These are filled either by querying DeviceService on a worker thread or by pushing
 * values in through SetDeviceInfo. Getter methods return the cached values, with the lists handed
 * out as ObservableCollections. Callers should await GetDeviceInfo before reading, because until a
 * refresh finishes the getters see empty lists and empty strings.
 */
using CallService;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using NorriNor.Helpers;

namespace NorriNor.Services
{
     class DeviceInfoDPLService
    {
       

        public static ObservableCollection<string> GetVideoCollection()
        {
            return CollectionUtils.ToObservableCollection<string>(VideoCollection); 
        }
        public static ObservableCollection<string> GetAudioCollection()
        {
            return CollectionUtils.ToObservableCollection<string>(AudioCollection);
        }
        public static ObservableCollection<string> GetMicroPhoneCollection()
        {
            return CollectionUtils.ToObservableCollection<string>(MicroPhoneCollection);
        }
        public static string GetDefaultAudio()
        {
          return  DefaultAudio;
        }
        public static string GetDefaultMirco()
        {
            return DefaultMicroPhone;
        }
        public static ObservableCollection<string> GetAECCollection()
        {
            // Three localized labels in a fixed order, rebuilt on every call rather than cached.
            List<string> AEClist = new List<string>() { ResourceHelper.LoadLanFromKey("AudioSettingView_AutoAEC"), ResourceHelper.LoadLanFromKey("AudioSettingView_StartAEC"), ResourceHelper.LoadLanFromKey("AudioSettingView_NoneAEC") };
            return CollectionUtils.ToObservableCollection<string>(AEClist);
        }
       

        public static Task GetDeviceInfo()
        {
            // The task is returned, so callers can await it and see any exception DeviceService
            // throws.
            return Task.Run(() =>
            {
                VideoCollection = DeviceService.GetCamera().ToList();
                AudioCollection = DeviceService.GetSpeaker().ToList();
                MicroPhoneCollection = DeviceService.GetMicrophone().ToList();
                DefaultMicroPhone = DeviceService.GetDefaultMicrophone();
                DefaultAudio = DeviceService.GetDefaultSpeaker();
            });
        }

        public static void GetDeviceInfoAsync()
        {
            // The task is discarded, so the caller cannot tell when the fields are updated or
            // whether the refresh failed.
            Task.Run(() =>
            {
                VideoCollection = DeviceService.GetCamera().ToList();
                AudioCollection = DeviceService.GetSpeaker().ToList();
                MicroPhoneCollection = DeviceService.GetMicrophone().ToList();
                DefaultMicroPhone = DeviceService.GetDefaultMicrophone();
                DefaultAudio = DeviceService.GetDefaultSpeaker();
            });
        }

    

        /// <summary>
        /// Mode 0 sets cameras and ignores defaultDeviceName, 1 sets microphones and their default,
        /// 2 sets speakers and their default, and any other value changes nothing. ToList stores a
        /// copy, so later edits to deviceList leave the cache alone.
        /// </summary>
        public static void SetDeviceInfo(int mode, List<string> deviceList, string defaultDeviceName)
        {
            if (mode == 0) VideoCollection = deviceList.ToList();
            else if (mode == 1)
            {
                MicroPhoneCollection = deviceList.ToList();
                DefaultMicroPhone = defaultDeviceName;
            }
            else if (mode == 2)
            {
                AudioCollection = deviceList.ToList();
                DefaultAudio = defaultDeviceName;
            }
        }

        /// <summary>
        /// These start empty so the getters return empty results rather than null before any
        /// refresh.
        /// </summary>
        private static List<string> VideoCollection = new List<string>();
        private static List<string> AudioCollection = new List<string>();
        private static List<string> MicroPhoneCollection = new List<string>();
        private static string DefaultAudio = string.Empty;
        private static string DefaultMicroPhone = string.Empty;

    }
}
