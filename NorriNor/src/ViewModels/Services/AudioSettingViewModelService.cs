/*
 * Fills the audio settings view model with microphone and speaker lists and their selected
 * positions. Loaded clears any bound lists, fetches device names, puts a space-padded
 * default-device entry at index 0, and derives each selected index from the user's stored choice.
 * It then copies two microphone flags from stored user info and, on the UI dispatcher, marks each
 * list that holds no devices.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using NorriNor.Services;
using NorriNor.Helpers;

namespace NorriNor.ViewModels.Services
{
    public class AudioSettingViewModelService
    {
        /// <summary>
        /// Returns the position of the name in the collection, or 0 when it is absent so the first
        /// entry is used.
        /// </summary>
        static int GetIndexForName(string name, ObservableCollection<string> collection)
        {
            var k = collection.IndexOf(name);
            return k > -1 ? k : 0;
        }
        public static void Loaded()
        {
            var vm = ViewModelLocator.GetInstance().AudioSettingVM;

            // The null-conditional lets this run before any list has been assigned.
            vm.AudioMicrophonesCollection?.Clear();
            vm.AudioSpeakersCollection?.Clear();

            ObservableCollection<string> audioCollection = DeviceInfoDPLService.GetAudioCollection();
            ObservableCollection<string> microPhoneCollection = DeviceInfoDPLService.GetMicroPhoneCollection();
            vm.DefaultMicrphone = DeviceInfoDPLService.GetDefaultMirco();
            vm.DefaultSpeaker = DeviceInfoDPLService.GetDefaultAudio();

            #region 麦克风
            if (microPhoneCollection.Count > 0)
            {
                // The padded entry at index 0 stands for the default device; index 0 is chosen
                // below when the user has not picked a specific microphone.
                microPhoneCollection.Insert(0, " "+vm.DefaultMicrphone+" ");
                vm.AudioMicrophonesCollection = microPhoneCollection;

                // Names are looked up in a second fetched list, and each found index is raised by
                // one below to step past the entry inserted at index 0.
                ObservableCollection<string> audioAudioMicrophonesCollection = DeviceInfoDPLService.GetMicroPhoneCollection();
                int microPhoneCurrentIndex;
                if (UserInfoDPLService.GetCurrentInfoModel().IsNotChoiceDefaultMic==true)
                {
                    vm.SelectedMicroPhone = UserInfoDPLService.GetCurrentInfoModel().SelectedMicrophoneName;
                    microPhoneCurrentIndex = audioAudioMicrophonesCollection.IndexOf(vm.SelectedMicroPhone);
                    // Falls back from the stored selected name to the stored microphone name, then
                    // to the default microphone name.
                    if (microPhoneCurrentIndex < 0)
                    {

                        microPhoneCurrentIndex = audioAudioMicrophonesCollection.IndexOf(UserInfoDPLService.GetCurrentInfoModel().AudioMicrophoneName);
                        if (microPhoneCurrentIndex < 0)
                        {
                            microPhoneCurrentIndex = audioAudioMicrophonesCollection.IndexOf(vm.DefaultMicrphone);
                        }
                    }
                    // Shifts into the shown list: a name at 1 in the fetched list becomes 2. If
                    // every lookup failed, IndexOf gave -1 and this yields 0, the default entry.
                    microPhoneCurrentIndex++;

                }
                else
                {
                    // The user follows the default device, so the padded default entry is
                    // selected.
                    microPhoneCurrentIndex = 0;
                }
                vm.AudioMicrophoneIndex = microPhoneCurrentIndex;
            }
            #endregion

            #region 扬声器
            // Same steps as for microphones: padded default at index 0, fallback lookups, then a
            // shift by one.
            if (audioCollection.Count > 0)
            {
                audioCollection.Insert(0, " " + vm.DefaultSpeaker + " ");
                vm.AudioSpeakersCollection = audioCollection;

                ObservableCollection<string> audioSpeakerCollection = DeviceInfoDPLService.GetAudioCollection();

                int speakerCurrentIndex;
                if (UserInfoDPLService.GetCurrentInfoModel().IsNotChoiceDefaultSpeaker == true)
                {
                    vm.SelectedSpeaker = UserInfoDPLService.GetCurrentInfoModel().SelectedSpeakerName;
                    speakerCurrentIndex = audioSpeakerCollection.IndexOf(vm.SelectedSpeaker);
                    if (speakerCurrentIndex < 0)
                    {

                        speakerCurrentIndex = audioSpeakerCollection.IndexOf(UserInfoDPLService.GetCurrentInfoModel().AudioSpeakerName);
                        if (speakerCurrentIndex < 0)
                        {
                            speakerCurrentIndex = audioSpeakerCollection.IndexOf(vm.DefaultSpeaker);
                        }
                    }
                    // A name at 0 becomes 1; a failed lookup chain gives -1 and becomes 0.
                    speakerCurrentIndex++;

                }
                else
                {
                    speakerCurrentIndex = 0;
                }
                vm.AudioSpeakerIndex = speakerCurrentIndex;
            }
            
            #endregion

            #region 其他项
            // Copies the stored auto-adjust and noise-cancellation choices into the view model.
            vm.AutoAdjustMic = UserInfoDPLService.GetCurrentInfoModel().IsAutoAdjustMic;
            vm.IsMicNoiseCancellation = UserInfoDPLService.GetCurrentInfoModel().IsMicNoiseCancellation;
            // With no device found, a list never shown before is the empty one fetched above.
            vm.AudioMicrophonesCollection ??= microPhoneCollection;
            vm.AudioSpeakersCollection ??= audioCollection;
            // Invoke runs the block on the UI thread and waits for it, so the bound lists change
            // on the thread that owns them.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // A list counts as having no device when it is empty or already starts with the
                // localized no-device text; the flag cleared here records that no microphone is
                // available.
                if (vm.AudioMicrophonesCollection.Count == 0 || vm.AudioMicrophonesCollection[0] == ResourceHelper.LoadLanFromKey("SettingView_NoDevice"))
                {
                    vm.IsHasMicrophone = false;
                    vm.AudioMicrophonesCollection.Add(ResourceHelper.LoadLanFromKey("SettingView_NoDevice"));
                }
                else
                    vm.IsHasMicrophone = true;

                // Same check for speakers.
                if (vm.AudioSpeakersCollection.Count == 0 || vm.AudioSpeakersCollection[0] == ResourceHelper.LoadLanFromKey("SettingView_NoDevice"))
                {
                    vm.IsHasSpeakers = false;
                    vm.AudioSpeakersCollection.Add(ResourceHelper.LoadLanFromKey("SettingView_NoDevice"));
                }
                else
                    vm.IsHasSpeakers = true;
            });
            #endregion

        }
    }
}
