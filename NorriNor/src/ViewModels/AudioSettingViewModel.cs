/*
 * Backs the audio settings page. It lists speakers, microphones and echo-cancellation modes. The
 * user can test the chosen speaker by playing a bundled WAV file, and test the chosen microphone
 * by looping its input back to an output device, while two level meters follow the sample peaks.
 * Load fills the echo-cancellation list and asks AudioSettingViewModelService for devices;
 * AudioDeviceChanged refills a device list on the UI dispatcher and resets its selection to entry
 * 0. Selection commands either store choices in the current user info model or, while the video
 * window exists, hand the index to VideoViewModel. Flags raised around property notifications let
 * those commands skip changes the view model made itself.
 */
using CallService;
using CallService.Enum;
using CallService.EventArgs;
using MToolKit.MVVM.Framework;
using NAudio.Utils;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.Services;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class AudioSettingViewModel : MToolKit.MVVM.Framework.BaseViewModel
    {
        /// <summary>
        /// 播放
        /// </summary>
        WaveOutEvent outdevice;
        /// <summary>
        /// Speaker test chain: an AudioFileReader wrapped in waveProvider feeds channel, whose
        /// PreVolumeMeter event drives SpeakerVolumn, and outdevice plays channel.
        /// </summary>
        SampleToWaveProvider waveProvider;
        SampleChannel channel;

        /// <summary>
        /// 录制
        /// </summary>
        WaveIn waveIn;
        /// <summary>
        /// Microphone test chain: waveIn appends captured bytes to bufferedWaveProvider,
        /// sampleRecord meters that buffer into MicVolumn, and waveOut plays it back so the user
        /// hears their own input.
        /// </summary>
        WaveOut waveOut;
        BufferedWaveProvider bufferedWaveProvider;
        SampleChannel sampleRecord;
        /// <summary>
        /// 扬声器声音集合
        /// </summary>
        private ObservableCollection<string> audioSpeakersCollection;
        public ObservableCollection<string> AudioSpeakersCollection
        {
            get { return audioSpeakersCollection; }
            set
            {
                // Only a different instance raises a notification. _isSpeakerItemsSourceChanging
                // is true only while listeners run, so a selection command the view raises
                // synchronously during the rebinding is ignored by SelectionChanged.
                if (audioSpeakersCollection != value)
                {
                    audioSpeakersCollection = value;
                    _isSpeakerItemsSourceChanging = true;
                    RaisePropertyChanged("AudioSpeakersCollection");
                    _isSpeakerItemsSourceChanging = false;
                }
            }
        }
        /// <summary>
        /// 扬声器选择下标
        /// </summary>
        private int audioSpeakerIndex;
        public int AudioSpeakerIndex
        {
            get { return audioSpeakerIndex; }
            set
            {
                if (audioSpeakerIndex != value)
                {

                    audioSpeakerIndex = value;
                    // The flag brackets the notification so that a selection command raised
                    // synchronously by this programmatic change is skipped by SelectionChanged
                    // instead of being stored.
                    _speakerisChangingIndex = true;
                    RaisePropertyChanged("AudioSpeakerIndex");
                    _speakerisChangingIndex = false;
                }
            }
        }
        private string defaultSpeaker;
        public string DefaultSpeaker
        {
            get { return defaultSpeaker; }
            set { defaultSpeaker = value; }
        }
        /// <summary>
        /// 麦克风集合
        /// </summary>
        private ObservableCollection<string> audioMicrophonesCollection;
        public ObservableCollection<string> AudioMicrophonesCollection
        {
            get { return audioMicrophonesCollection; }
            set
            {
                if (audioMicrophonesCollection != value)
                {
                    audioMicrophonesCollection = value;
                    // Same bracketing as the speaker list: MicrophoneSelectionChange ignores
                    // selection commands raised while this notification runs.
                    _isMicrophoneItemsSourceChanging = true;
                    RaisePropertyChanged("AudioMicrophonesCollection");
                    _isMicrophoneItemsSourceChanging = false;
                }
            }
        }
        /// <summary>
        /// 麦克风选择下标
        /// </summary>
        private int audioMicrophoneIndex;
        public int AudioMicrophoneIndex
        {
            get { return audioMicrophoneIndex; }
            set
            {
                if (audioMicrophoneIndex != value)
                {
                    audioMicrophoneIndex = value;
                    // Brackets the notification so MicrophoneSelectionChange skips commands
                    // triggered by this programmatic index change.
                    _micisChangingIndex = true;
                    RaisePropertyChanged("AudioMicrophoneIndex");
                    _micisChangingIndex = false;

                }
            }
        }
        private string defaultMicrophone;
        public string DefaultMicrphone
        {
            get { return defaultMicrophone; }
            set { defaultMicrophone = value; }
        }
        /// <summary>
        /// 回音消除
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<string> aECCollection;
        public ObservableCollection<string> AECCollection
        {
            get { return aECCollection; }
            set
            {
                aECCollection = value;
                RaisePropertyChanged("AECCollection");
            }

        }
        private int aECIndex;
        public int AECIndex
        {
            get { return aECIndex; }
            set
            {
                aECIndex = value;
                RaisePropertyChanged("AECIndex");
            }
        }

        private string aECSelectedValue;
        public string AECSelectedValue
        {
            get { return aECSelectedValue; }
            set { aECSelectedValue = value; }
        }

        private bool isMicNoiseCancellation;
        public bool IsMicNoiseCancellation
        {
            get
            {
                return isMicNoiseCancellation;
            }

            set
            {
                isMicNoiseCancellation = value;
                RaisePropertyChanged("IsMicNoiseCancellation");
            }
        }

        private bool isNoneSpeakers;
        /// <summary>
        /// Set true by AudioDeviceChanged when at least one playback device was reported, false
        /// when only the no-device placeholder is listed; SelectionChanged ignores selections while
        /// it is false.
        /// </summary>
        public bool IsHasSpeakers
        {
            get { return isNoneSpeakers; }
            set
            {
                isNoneSpeakers = value;
                RaisePropertyChanged("IsHasSpeakers");
            }
        }

        private bool  isNoneMicrophone;
        /// <summary>
        /// Set by AudioDeviceChanged like IsHasSpeakers; MicrophoneSelectionChange ignores
        /// selections while it is false.
        /// </summary>
        public bool IsHasMicrophone
        {
            get { return isNoneMicrophone; }
            set
            {
                isNoneMicrophone = value;
                RaisePropertyChanged("IsHasMicrophone");
            }
        }

        private bool autoAdjustMic;
        public bool AutoAdjustMic
        {
            get { return autoAdjustMic; }
            set
            {
                autoAdjustMic = value;
                RaisePropertyChanged("AutoAdjustMic");
            }
        }

        private int speakerVolumn;
        /// <summary>
        /// Speaker test meter: the peak of the first channel times 80, reset to 0 whenever the test
        /// stops or is interrupted.
        /// </summary>
        public int SpeakerVolumn
        {
            get => speakerVolumn;
            set
            {
                speakerVolumn = value;
                RaisePropertyChanged("SpeakerVolumn");
            }
        }

        private int micVolumn;
        /// <summary>
        /// Microphone test meter: the peak of the first channel times 100, reset to 0 by
        /// stopRecord.
        /// </summary>
        public int MicVolumn
        {
            get => micVolumn;
            set
            {
                micVolumn = value;
                RaisePropertyChanged("MicVolumn"); 
            }
        }
        public ICommand LoadCommand { get; set; }
        public ICommand PlayTestVoiceCommand { get; set; }
        public ICommand StartRecordCommand { get; set; }
        public ICommand StopRecordCommand { get; set; }

        public ICommand SpeakerSelectionChangeCommand { get; set; }
        public ICommand MicrophoneSelectionChangeCommand { get; set; }
        public ICommand AECSelectionChangeCommand { get; set; }
        /// <summary>
        /// Raised only for the duration of the RaisePropertyChanged calls in the matching setters;
        /// read by the selection handlers.
        /// </summary>
        bool _isSpeakerItemsSourceChanging = false;
        bool _speakerisChangingIndex = false;

        bool _isMicrophoneItemsSourceChanging = false;
        bool _micisChangingIndex = false;
        /// <summary>
        /// Name of the last speaker chosen at a position other than entry 0; choosing entry 0
        /// leaves it unchanged.
        /// </summary>
        public string SelectedSpeaker = string.Empty;
        public string SelectedMicroPhone = string.Empty;
        protected override void InitializedAttribute()
        {

        }

        protected override void InitializedCommand()
        {
            LoadCommand = new DelegateCommand<EventCommandParameter>(Load);
            PlayTestVoiceCommand = new DelegateCommand<object>(playTestVoice);
            StartRecordCommand = new DelegateCommand<object>(startRecord);
            StopRecordCommand = new DelegateCommand<object>(stopRecord);

            AECSelectionChangeCommand = new DelegateCommand<object>(AECSelectionChange);
            SpeakerSelectionChangeCommand = new DelegateCommand<object>(SelectionChanged);
            MicrophoneSelectionChangeCommand = new DelegateCommand<object>(MicrophoneSelectionChange);


        }


        /// <summary>
        /// Replaces the contents of the list named by DeviceType with the reported device names. An
        /// empty report leaves one localized no-device placeholder and clears the matching IsHas
        /// flag. Other device types are ignored.
        /// </summary>
        private void AudioDeviceChanged(object arg1, DeviceChangedEventArg arg2)
        {
            // Invoke blocks the caller until the update has run on the UI dispatcher.
            Application.Current.Dispatcher.Invoke(() =>
            {
                switch (arg2.DeviceType)
                {
                    case MediaEnum.DeviceType.Microphone:
                        // The collection is edited in place, not replaced, so the ItemsSource flag
                        // is not raised for these changes.
                        AudioMicrophonesCollection.Clear();
                        foreach (var item in arg2.DeviceList)
                        {
                            AudioMicrophonesCollection.Add(item);
                        }
                        if (AudioMicrophonesCollection.Count == 0)
                        {
                            AudioMicrophonesCollection.Add(ResourceHelper.LoadLanFromKey("SettingView_NoDevice"));
                            IsHasMicrophone = false;
                        }
                        else
                        {
                            IsHasMicrophone = true;
                        }
                        // This goes through the setter, which raises a notification only when the
                        // index was not already 0.
                        AudioMicrophoneIndex = 0;
                        break;
                    case MediaEnum.DeviceType.PlayDevice:
                        AudioSpeakersCollection.Clear();
                        foreach (var item in arg2.DeviceList)
                        {
                            AudioSpeakersCollection.Add(item);
                        }
                        if (AudioSpeakersCollection.Count == 0)
                        {
                            AudioSpeakersCollection.Add(ResourceHelper.LoadLanFromKey("SettingView_NoDevice"));
                            IsHasSpeakers = false;
                        }
                        else
                        {
                            IsHasSpeakers = true;
                        }
                        AudioSpeakerIndex = 0;
                        break;
                    default:
                        break;
                }
            });
        }

        protected override void RegisterLanguageHandle()
        {

        }

        void Load(object j)
        {
            // The echo-cancellation list is filled before the stored index is applied, so the
            // index refers to an existing entry.
            AECCollection = DeviceInfoDPLService.GetAECCollection();
            AECIndex = UserInfoDPLService.GetCurrentInfoModel().AECIndex;
            //获取扬声器、麦克风设备集合
            AudioSettingViewModelService.Loaded();
        }

        /// <summary>
        /// 回音消除下标变更
        /// </summary>
        /// <param name="j"></param>
        void AECSelectionChange(object j)
        {
            // A negative index means nothing is selected.
            if (AECIndex < 0)
                return;
            // Acts only on a real change. The new mode is applied first and then stored, so the
            // stored value matches what DeviceService received.
            if (UserInfoDPLService.GetCurrentInfoModel().AECIndex != AECIndex)
            {
                AutoSetAudioAec();
                UserInfoDPLService.GetCurrentInfoModel().AECIndex = AECIndex;
            }
        }

        private void AutoSetAudioAec()
        {
            DeviceService.SetAecTypeProperty(AECIndex);

            // While the video window exists, the mode is also pushed to the live session at once.
            if (WindowOprHelper.IsExist("VideoView"))
                DeviceService.SetAudioAec();
        }

        void playTestVoice(object j)
        {
            int devicenumber = 0;
            // Device -1 is the NAudio default output mapper. The loop tries it first and stops at
            // the first product name equal to the selected entry; if nothing matches, device 0 is
            // used.
            for (int n = -1; n < WaveOut.DeviceCount; n++)
            {
                if (WaveOut.GetCapabilities(n).ProductName == AudioSpeakersCollection[AudioSpeakerIndex])
                {
                    devicenumber = n;
                    break;
                }
                else
                {
                    continue;
                }
            }
            // A test that is still playing is left to finish, so pressing again does nothing.
            if (outdevice != null && outdevice.PlaybackState == PlaybackState.Playing)
            {
                return;
            }
            outdevice = new WaveOutEvent
            {
                DeviceNumber = devicenumber//输出设备的索引
            };
            // The test sound is read from music\speakertest.wav under the application base
            // directory.
            var audioFile = new AudioFileReader(AppDomain.CurrentDomain.BaseDirectory + @"\music\speakertest.wav");
            waveProvider = new SampleToWaveProvider(audioFile);
            channel = new SampleChannel(waveProvider);
            // The meter is subscribed for each new channel and removed in
            // Outdevice_PlaybackStopped.
            channel.PreVolumeMeter += Channel_PreVolumeMeter;
            outdevice.Init(channel);
            outdevice.PlaybackStopped += Outdevice_PlaybackStopped;
            outdevice.Play();
        }

        /// <summary>
        /// Runs when the test file ends or when a selection change or startRecord stops it; it
        /// detaches the meter and drops the level to 0.
        /// </summary>
        private void Outdevice_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            channel.PreVolumeMeter -= Channel_PreVolumeMeter;
            SpeakerVolumn = 0;
        }

        private void Channel_PreVolumeMeter(object sender, StreamVolumeEventArgs e)
        {
            // For example, a peak sample of 0.5 gives a SpeakerVolumn of 40.
            SpeakerVolumn = (int)(e.MaxSampleValues[0] * 80);
        }

        void startRecord(object j)
        {
            // A running speaker test is stopped so that it does not mix with the microphone
            // loopback.
            if (outdevice != null && outdevice.PlaybackState == PlaybackState.Playing)
            {
                outdevice.Stop();
                SpeakerVolumn = 0;
            }
            int devicenumber = 0;
            // Same lookup as playTestVoice, but over capture devices: -1 is tried first and 0 is
            // the fallback.
            for (int n = -1; n < WaveIn.DeviceCount; n++)
            {
                if (WaveIn.GetCapabilities(n).ProductName == AudioMicrophonesCollection[AudioMicrophoneIndex])
                {
                    devicenumber = n;
                    break;
                }
                else
                {
                    continue;
                }
            }
            // A previous session is stopped, which also detaches its meter, and both devices are
            // disposed before new ones replace them.
            if (waveIn != null)
            {
                stopRecord(j);
                waveIn.Dispose();
                waveOut.Dispose();
            }
            // 4000 Hz, 16-bit, mono. The buffer uses the identical format, so recorded bytes can
            // be appended unchanged.
            waveIn = new WaveIn
            {
                WaveFormat = new WaveFormat(4000, 16, 1),
                DeviceNumber = devicenumber,
            };
            bufferedWaveProvider = new BufferedWaveProvider(new WaveFormat(4000, 16, 1));
            waveIn.DataAvailable += WaveIn_DataAvailable;
            // No DeviceNumber is set, so the loopback goes to NAudio's default output device, not
            // to the selected speaker.
            waveOut = new WaveOut();
            sampleRecord = new SampleChannel(bufferedWaveProvider);
            sampleRecord.PreVolumeMeter += Channel_PreVolumeMeterRecord;
            // Playback is initialized on the buffer before recording starts; playback then
            // consumes what WaveIn_DataAvailable appends.
            waveOut.Init(sampleRecord);
            waveIn.StartRecording();
            waveOut.Play();
        }
        private void Channel_PreVolumeMeterRecord(object sender, StreamVolumeEventArgs e)
        {
            // For example, a peak sample of 0.25 gives a MicVolumn of 25.
            MicVolumn= (int)(e.MaxSampleValues[0] * 100);
        }

        private void WaveIn_DataAvailable(object sender, WaveInEventArgs e)
        {
            // Only the first BytesRecorded bytes of the buffer hold captured audio.
            bufferedWaveProvider.AddSamples(e.Buffer, 0, e.BytesRecorded);
        }

        void stopRecord(object j)
        {
            // Nothing to stop if startRecord has not run yet; waveIn, waveOut and sampleRecord are
            // then null.
            if (waveIn == null)
                return;
            // Devices are stopped but not disposed; startRecord disposes them before creating the
            // next pair.
            waveIn.StopRecording();
            waveOut.Stop();
            sampleRecord.PreVolumeMeter -= Channel_PreVolumeMeterRecord;
            MicVolumn = 0;

        }


        private void SelectionChanged(object j)
        {
            // -1 means the combo box has no selection, for example while its list is cleared.
            if (AudioSpeakerIndex == -1)
                return;
            // Any speaker test in progress is stopped first, because it was started on the
            // previous device.
            if (outdevice != null && outdevice.PlaybackState == PlaybackState.Playing)
            {
                outdevice.Stop();
                SpeakerVolumn = 0;
            }
            if (IsHasSpeakers)
            {
                // Skips selections caused by this view model's own notifications, so only user
                // choices are stored or forwarded.
                if (!_speakerisChangingIndex && !_isSpeakerItemsSourceChanging)
                {
                    if (AudioSpeakerIndex != 0)
                    {
                        SelectedSpeaker = audioSpeakersCollection[AudioSpeakerIndex];
                        UserInfoDPLService.GetCurrentInfoModel().SelectedSpeakerName = SelectedSpeaker;
                    }
                    // While the video window exists, the index goes to VideoViewModel and the user
                    // info fields below are not written here.
                    if (WindowOprHelper.IsExist("VideoView"))
                    {
                        VideoViewModel vvm = ViewModelLocator.GetInstance().VideoVM;
                        vvm.AudioSpeakerIndex = AudioSpeakerIndex;
                    }
                    else
                    {
                        var index = 0;
                        var name = AudioSpeakersCollection[AudioSpeakerIndex];
                        // Entries after 0 map one position down: selecting entry 3 stores 2 and
                        // marks the default as not chosen.
                        if (AudioSpeakerIndex > 0)
                        {
                            UserInfoDPLService.GetCurrentInfoModel().IsNotChoiceDefaultSpeaker = true;
                            index = AudioSpeakerIndex - 1;
                        }
                        else if (AudioSpeakerIndex == 0)
                        {
                            // Entry 0 counts as the default choice; its stored index is the
                            // position of its name in the collection from GetAudioCollection.
                            UserInfoDPLService.GetCurrentInfoModel().IsNotChoiceDefaultSpeaker = false;
                            index = DeviceInfoDPLService.GetAudioCollection().IndexOf(name);
                        }

                        UserInfoDPLService.GetCurrentInfoModel().AudioSpeakerIndex = index;
                        UserInfoDPLService.GetCurrentInfoModel().AudioSpeakerName = name;
                    }
                }
                else
                {

                }
            }
            else
            {

            }
        }

        private void MicrophoneSelectionChange(object j)
        {
            // Mirrors SelectionChanged for microphones, except that no test playback is stopped.
            if (AudioMicrophoneIndex == -1)
                return;
            if (IsHasMicrophone)
            {
                if (!_micisChangingIndex && !_isMicrophoneItemsSourceChanging)
                {
                    // Only choices other than entry 0 update SelectedMicroPhone and
                    // SelectedMicrophoneName.
                    if (AudioMicrophoneIndex != 0)
                    {
                        SelectedMicroPhone = AudioMicrophonesCollection[AudioMicrophoneIndex];
                        UserInfoDPLService.GetCurrentInfoModel().SelectedMicrophoneName = SelectedMicroPhone;
                    }
                    if (WindowOprHelper.IsExist("VideoView"))
                    {
                        VideoViewModel vvm = ViewModelLocator.GetInstance().VideoVM;
                        vvm.AudioMicrophoneIndex = AudioMicrophoneIndex;
                    }
                    else
                    {

                        var index = 0;
                        var name = AudioMicrophonesCollection[AudioMicrophoneIndex];
                        // Example: entry 2 stores index 1 with IsNotChoiceDefaultMic set; entry 0
                        // stores the name's position from GetMicroPhoneCollection with the flag
                        // cleared.
                        if (AudioMicrophoneIndex > 0)
                        {
                            UserInfoDPLService.GetCurrentInfoModel().IsNotChoiceDefaultMic = true;
                            index = AudioMicrophoneIndex - 1;
                        }
                        else if (AudioMicrophoneIndex == 0)
                        {
                            UserInfoDPLService.GetCurrentInfoModel().IsNotChoiceDefaultMic = false;
                            index = DeviceInfoDPLService.GetMicroPhoneCollection().IndexOf(name);
                        }
                        UserInfoDPLService.GetCurrentInfoModel().AudioMicrophoneIndex = index;
                        UserInfoDPLService.GetCurrentInfoModel().AudioMicrophoneName = name;
                    }
                }
                else
                {
                    
                }
            }
            else
            {

            }
        }
    }
}
