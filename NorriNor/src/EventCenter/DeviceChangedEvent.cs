/*
 * Reacts to device-change notifications from the call layer by first passing the new device list
 * to DeviceInfoDPLService and then refreshing the camera, microphone or speaker lists of whichever
 * open windows show them. UpdateDeviceInfo is the entry point and picks one of three private
 * updaters by device type. Each updater queues its work on the WPF dispatcher with BeginInvoke, so
 * the view models change on the UI thread some time after the entry point has returned. The
 * updaters reach the shared VideoViewModel and AudioSettingViewModel through ViewModelLocator and
 * try to keep the previously chosen device selected when it is still in the new list.
 */
using CallService.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NorriNor.Helpers;
using NorriNor.Services;
using NorriNor.ViewModels;

namespace NorriNor.EventCenter
{
   /// <summary>
   /// Holds no state of its own; all view-model state is reached through ViewModelLocator and the
   /// DPL services.
   /// </summary>
   public class DeviceChangedEvent
   {
        /// <summary>
        /// Handler for DeviceChangedEventArg. The device list goes to SetDeviceInfo before any view
        /// is touched, so the queued UI work always runs after the service has been given the new
        /// list.
        /// </summary>
        public static void UpdateDeviceInfo(object arg1, CallService.EventArgs.DeviceChangedEventArg args)
        {
            DeviceInfoDPLService.SetDeviceInfo((int)args.DeviceType, args.DeviceList, args.DefaultDeviceName);

            // Device types other than camera, microphone and playback device are only passed to
            // SetDeviceInfo and trigger no view update.
            switch (args.DeviceType)
            {
                case MediaEnum.DeviceType.Camera:
                    UpdateCameraInfo(args.DeviceList, args.DeviceAction);
                    break;
                case MediaEnum.DeviceType.Microphone:
                    UpdateMicInfo(args.DeviceList);
                    break;
                case MediaEnum.DeviceType.PlayDevice:
                    UpdateSpeakerInfo(args.DeviceList);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 更新摄像头设备信息
        /// </summary>
        /// <param name="deviceList">摄像头设备集合</param>
        private static void UpdateCameraInfo(List<string> deviceList,string deviceAction)
        {
            // The work runs in a dispatcher callback because it changes bound view-model
            // collections. Nothing happens unless the VideoView window is open, and share-only
            // sessions leave the camera list untouched.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (WindowOprHelper.IsExist("VideoView"))
                {
                    VideoViewModel vvm = ViewModelLocator.GetInstance().VideoVM;
                    if (vvm.IsOnlyShare)
                        return;

                    // The name of the selected camera is read before the collection is cleared so
                    // it can be looked up again in the new list. It stays empty when there is no
                    // list or the index is negative.
                    var currentDevice = "";
                    if (vvm.VideoDeviceCollection?.Count > 0 && vvm.VideoDeviceIndex >= 0)
                        currentDevice = vvm.VideoDeviceCollection[vvm.VideoDeviceIndex];

                    vvm.VideoDeviceCollection?.Clear();
                    // With no cameras left, the list box is disabled, the camera is switched off
                    // both in the view model and in the call service, and
                    // VideoDeviceEnableChangedCommand is run.
                    if (deviceList.Count == 0)
                    {
                        vvm.VideoListBoxIsEnabled = false;
                        vvm.IsOpenVideoDevice = false;
                        CallService.DeviceService.SetCameraEnable(false);

                        vvm.VideoDeviceEnableChangedCommand.Execute(null);//通知其他与会方
                    }
                    else
                    {
                        vvm.VideoListBoxIsEnabled = true;
                        vvm.VideoDeviceCollection = deviceList.ToObservableCollection();
                        if (vvm.VideoDeviceCollection.Count > 0)
                        {
                            // If the previous camera survived the change, its position in the new
                            // list is restored and the previous index is kept equal to it. For
                            // example, with old selection "B" and new list [A, C, B], both indices
                            // become 2.
                            if (vvm.VideoDeviceCollection.Contains(currentDevice))
                            {
                                vvm.VideoDeviceIndex = vvm.VideoDeviceCollection.IndexOf(currentDevice);
                                vvm.VideoDevicePrevIndex = vvm.VideoDeviceIndex;


                            }
                            else
                            {
                                // The previous camera is no longer in the list. When the action is
                                // "devicedelete", the enable-changed command runs and the local
                                // tile MemberShowInfo[0] is marked video-closed. In either case
                                // the selection falls back to the first camera.
                                if (deviceAction == "devicedelete")
                                {
                                    vvm.VideoDeviceEnableChangedCommand.Execute(null);//通知其他与会方
                                    vvm.MemberShowInfo[0].IsCloseVideo = true;
                                }
                                vvm.VideoDeviceIndex = 0;
                                vvm.VideoDevicePrevIndex = 0;
                            }

                        }
                        else
                        {
                            vvm.IsOpenVideoDevice = false;
                        }
                    }
                }
            }));

        }
        /// <summary>
        /// 更新麦克风设备信息
        /// </summary>
        /// <param name="deviceList">麦克风设备集合</param>

        private static void UpdateMicInfo(List<string> deviceList)
        {
            // Follows the same dispatcher pattern as the camera path. The padded default
            // microphone name is inserted at position 0 of deviceList itself, but only when the
            // list is non-empty, so an empty list stays empty and drives the no-device branches
            // below.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                string defaultMicrophone = DeviceInfoDPLService.GetDefaultMirco();
                if (deviceList.Any())
                {
                    deviceList.Insert(0, " " + defaultMicrophone + " ");
                }
                if (WindowOprHelper.IsExist("VideoView"))
                {
                    VideoViewModel vvm = ViewModelLocator.GetInstance().VideoVM;

                    // Returning here leaves the whole dispatched action, so during share-only
                    // sessions the SettingView block further down is skipped too.
                    if (vvm.IsOnlyShare)
                        return;
                    vvm.AudioMicrophonesCollection?.Clear();

                    // With no microphones, the list is disabled and the microphone is switched off
                    // in the view model and in the call service.
                    if (deviceList.Count == 0)
                    {

                        vvm.MicarophoneListEnabled = false;
                        vvm.IsOpenAudioMicrophone = false;
                        CallService.DeviceService.SetMicrophoneEnable(vvm.IsOpenAudioMicrophone);
                    }
                    vvm.MicarophoneListEnabled = deviceList.Count > 0;
                    string selectMic = UserInfoDPLService.GetCurrentInfoModel().SelectedMicrophoneName;
                    vvm.AudioMicrophonesCollection = deviceList.ToObservableCollection();

                    if (vvm.AudioMicrophonesCollection?.Count > 0)
                    {
                        // When the user picked a specific microphone, its index in the service's
                        // microphone collection is looked up, falling back to the default
                        // microphone's index; the +1 skips the default entry at position 0. For
                        // example, a selected name at index 2 gives AudioMicrophoneIndex 3. If
                        // neither name is found, IndexOf yields -1 and the index becomes 0, the
                        // default entry.
                        if (UserInfoDPLService.GetCurrentInfoModel().IsNotChoiceDefaultMic)
                        {
                            var list = DeviceInfoDPLService.GetMicroPhoneCollection();
                            var index1 = list.IndexOf(selectMic);
                            if (index1 < 0)
                            {
                                index1 = list.IndexOf(defaultMicrophone);
                                vvm.DefaultMicrphone = defaultMicrophone;
                            }
                            vvm.AudioMicrophoneIndex = index1 + 1;
                        }
                        else
                        {
                            // When following the system default, entry 0 is selected.
                            // AudioMicrophoneChanged is invoked only when the default name differs
                            // from the one last recorded, and _micisChangingIndex is set just for
                            // the duration of that call.
                            vvm.AudioMicrophoneIndex = 0;
                            if (vvm.DefaultMicrphone != defaultMicrophone)
                            {
                                vvm.DefaultMicrphone = defaultMicrophone;
                                vvm._micisChangingIndex = true;
                                vvm.AudioMicrophoneChanged(null);
                                vvm._micisChangingIndex = false;
                            }


                        }



                       
                    }
                }

                // The settings window keeps its own copy of the list. For an empty list it shows a
                // single localized no-device placeholder at index 0 and stops there.
                if (WindowOprHelper.IsExist("SettingView"))
                {
                    AudioSettingViewModel asvvm = ViewModelLocator.GetInstance().AudioSettingVM;
                    asvvm.AudioMicrophonesCollection?.Clear();
                    if (deviceList.Count == 0)
                    {
                       
                        asvvm.IsHasMicrophone = false;
                        asvvm.AudioMicrophonesCollection?.Add(ResourceHelper.LoadLanFromKey("SettingView_NoDevice"));
                        asvvm.AudioMicrophoneIndex = 0;
                        return;
                    }
                    asvvm.IsHasMicrophone = true;

                    string selectMic = UserInfoDPLService.GetCurrentInfoModel().SelectedMicrophoneName;
                    asvvm.AudioMicrophonesCollection = deviceList.ToObservableCollection();

                    if (asvvm.AudioMicrophonesCollection?.Count > 0)
                    {
                        
                        if (UserInfoDPLService.GetCurrentInfoModel().IsNotChoiceDefaultMic)
                        {
                            // Uses the same +1 index rule as the video view, but DefaultMicrphone
                            // is not updated here.
                            var index2 = DeviceInfoDPLService.GetMicroPhoneCollection().IndexOf(selectMic);
                            if (index2 < 0)
                                index2 = DeviceInfoDPLService.GetMicroPhoneCollection().IndexOf(defaultMicrophone);
                            asvvm.AudioMicrophoneIndex = index2 + 1;
                        }
                        else
                        {
                            asvvm.AudioMicrophoneIndex = 0;
                        }

                        
                    }
                }
            }));
        }
        /// <summary>
        /// 更新扬声器设备信息
        /// </summary>
        private static void UpdateSpeakerInfo(List<string> deviceList)
        {
            // Speaker counterpart of UpdateMicInfo, with the padded default playback device
            // inserted at position 0 of a non-empty list.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                string defaultSpeaker = DeviceInfoDPLService.GetDefaultAudio();
                if (deviceList.Any())
                {
                    deviceList.Insert(0, " " + defaultSpeaker + " ");
                }
                if (WindowOprHelper.IsExist("VideoView"))
                {
                    VideoViewModel vvm = ViewModelLocator.GetInstance().VideoVM;

                    if (vvm.IsOnlyShare)
                        return;
                    vvm.AudioSpeakersCollection?.Clear();
                    // With no speakers only the list is disabled; unlike the microphone path, the
                    // call service is not told to turn anything off.
                    if (deviceList.Count == 0)
                    {
                        vvm.SpeakerListEnabled = false;

                    }
                    else
                    {
                    vvm.SpeakerListEnabled = true;

                    string selectSpeaker = UserInfoDPLService.GetCurrentInfoModel().SelectedSpeakerName;

                    vvm.AudioSpeakersCollection = deviceList.ToObservableCollection();
                    if (vvm.AudioSpeakersCollection?.Count > 0)
                    {
                        
                        // Follows the microphone index rule: the position in GetAudioCollection
                        // plus one for the default entry, falling back to the default speaker and
                        // recording it in DefaultSpeaker.
                        if (UserInfoDPLService.GetCurrentInfoModel().IsNotChoiceDefaultSpeaker)
                        {
                            var list = DeviceInfoDPLService.GetAudioCollection();
                            var index = list.IndexOf(selectSpeaker);
                            if (index < 0)
                            {
                                index = list.IndexOf(defaultSpeaker);
                                vvm.DefaultSpeaker = defaultSpeaker;
                            }
                            vvm.AudioSpeakerIndex = index + 1;
                        }
                        else
                        {
                            // In default mode entry 0 is selected. AudioSpeakerChanged is replayed
                            // only when the default speaker name has changed, with
                            // _speakerisChangingIndex raised around the call.
                            vvm.AudioSpeakerIndex = 0;
                            if (vvm.DefaultSpeaker != defaultSpeaker)
                            {
                                vvm.DefaultSpeaker = defaultSpeaker;
                                vvm._speakerisChangingIndex = true;
                                vvm.AudioSpeakerChanged(null);
                                vvm._speakerisChangingIndex = false;
                            }
                        }
                      
                    }
                    else
                    {
                        vvm.IsOpenAudioSpeaker = false;
                    }
                    }
                }

                // The settings window update mirrors the microphone one, including the localized
                // placeholder when no speaker is present.
                if (WindowOprHelper.IsExist("SettingView"))
                {
                    AudioSettingViewModel asvvm = ViewModelLocator.GetInstance().AudioSettingVM;
                    asvvm.AudioSpeakersCollection?.Clear();
                    if (deviceList.Count == 0)
                    {
                       
                        asvvm.IsHasSpeakers = false;
                        asvvm.AudioSpeakersCollection?.Add(ResourceHelper.LoadLanFromKey("SettingView_NoDevice"));
                        asvvm.AudioSpeakerIndex = 0;
                        return;
                    }
                    asvvm.IsHasSpeakers = true;

                    string selectSpeaker = UserInfoDPLService.GetCurrentInfoModel().SelectedSpeakerName;
                    asvvm.AudioSpeakersCollection = deviceList.ToObservableCollection();
                    if (asvvm.AudioSpeakersCollection.Count > 0)
                    {
                        if (UserInfoDPLService.GetCurrentInfoModel().IsNotChoiceDefaultSpeaker)
                        {
                            var index1 = DeviceInfoDPLService.GetAudioCollection().IndexOf(selectSpeaker);
                            if (index1 < 0)
                                index1 = DeviceInfoDPLService.GetAudioCollection().IndexOf(defaultSpeaker);
                            asvvm.AudioSpeakerIndex = index1 + 1;
                        }
                        else
                        {
                            asvvm.AudioSpeakerIndex = 0;
                        }

                      
                    }

                }
            }));
        }
   }
}
