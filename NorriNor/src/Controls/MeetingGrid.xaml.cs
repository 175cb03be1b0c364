/*
 * Supplies localized captions for a meeting tile's actions as string dependency properties that
 * the markup can bind to. The actions are set as admin, maximize window, camera on/off, microphone
 * on/off and leave room. On load, the control fills the captions from the current language package
 * and then subscribes to language-change events through the EventAggregator. Each later language
 * switch rewrites all seven captions in place. The properties have no default values and stay null
 * until loading runs SetLanguage.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace NorriNor.Controls
{
   public partial class MeetingGrid : Grid
    {
       /// <summary>
       /// Each caption property is registered without a default or change callback. Values come
       /// only from SetLanguage, and the property system carries each update to any binding.
       /// </summary>
       public static readonly System.Windows.DependencyProperty SetAsAdminTextProperty = System.Windows.DependencyProperty.Register("SetAsAdminText", typeof(string), typeof(MeetingGrid), new System.Windows.FrameworkPropertyMetadata());

       public static readonly System.Windows.DependencyProperty SetAsMaxWinTextProperty = System.Windows.DependencyProperty.Register("SetAsMaxWinText", typeof(string), typeof(MeetingGrid), new System.Windows.FrameworkPropertyMetadata());

       public static readonly System.Windows.DependencyProperty OpenCameraTextProperty = System.Windows.DependencyProperty.Register("OpenCameraText", typeof(string), typeof(MeetingGrid), new System.Windows.FrameworkPropertyMetadata());

       public static readonly System.Windows.DependencyProperty CloseCameraTextProperty = System.Windows.DependencyProperty.Register("CloseCameraText", typeof(string), typeof(MeetingGrid), new System.Windows.FrameworkPropertyMetadata());

       public static readonly System.Windows.DependencyProperty OpenMicTextProperty = System.Windows.DependencyProperty.Register("OpenMicText", typeof(string), typeof(MeetingGrid), new System.Windows.FrameworkPropertyMetadata());

       public static readonly System.Windows.DependencyProperty CloseMicTextProperty = System.Windows.DependencyProperty.Register("CloseMicText", typeof(string), typeof(MeetingGrid), new System.Windows.FrameworkPropertyMetadata());

       public static readonly System.Windows.DependencyProperty SetLeaveRoomTextProperty = System.Windows.DependencyProperty.Register("SetLeaveRoomText", typeof(string), typeof(MeetingGrid), new System.Windows.FrameworkPropertyMetadata());

        public MeetingGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The wrappers should stay limited to GetValue and SetValue. WPF bindings and XAML write
        /// the dependency property directly and bypass these accessors, so any logic added here
        /// would not run for values set that way.
        /// </summary>
        public string SetAsAdminText
        {
            get
            {
                return (string)GetValue(SetAsAdminTextProperty);
            }
            set
            {
                SetValue(SetAsAdminTextProperty, value);
            }
        }

        public string SetAsMaxWinText
        {
            get
            {
                return (string)GetValue(SetAsMaxWinTextProperty);
            }
            set
            {
                SetValue(SetAsMaxWinTextProperty, value);
            }
        }

        public string OpenCameraText
        {
            get
            {
                return (string)GetValue(OpenCameraTextProperty);
            }
            set
            {
                SetValue(OpenCameraTextProperty, value);
            }
        }

        public string CloseCameraText
        {
            get
            {
                return (string)GetValue(CloseCameraTextProperty);
            }
            set
            {
                SetValue(CloseCameraTextProperty, value);
            }
        }

        public string OpenMicText
        {
            get
            {
                return (string)GetValue(OpenMicTextProperty);
            }
            set
            {
                SetValue(OpenMicTextProperty, value);
            }
        }

        public string CloseMicText
        {
            get
            {
                return (string)GetValue(CloseMicTextProperty);
            }
            set
            {
                SetValue(CloseMicTextProperty, value);
            }
        }

        public string SetLeaveRoomText
        {
            get
            {
                return (string)GetValue(SetLeaveRoomTextProperty);
            }
            set
            {
                SetValue(SetLeaveRoomTextProperty, value);
            }
        }

        //获取语言
        private void UC_Loaded(object sender, RoutedEventArgs e)
        {
            // Captions are filled before subscribing, so the tile shows text immediately instead
            // of waiting for the first language change.
            SetLanguage();
            MToolKit.MVVM.Framework.EventAggregator<EventHandlers.LanguageChangedEventArg>.Instance.Event += new Action<object, EventHandlers.LanguageChangedEventArg>(LanguageChangedEvent);
        }

        /// <summary>
        /// Ignores the event's arguments and re-reads every caption from whichever package is
        /// current at that moment.
        /// </summary>
        private void LanguageChangedEvent(object arg1, EventHandlers.LanguageChangedEventArg arg2)
        {
            SetLanguage();
        }

        /// <summary>
        /// Looks up each caption by its literal key in LanguageHelper.CurrentPackage, so a key must
        /// match the package entry exactly. Renaming a key on either side would break the lookup.
        /// All seven lookups run on every call, so a language switch never leaves some captions in
        /// the old language.
        /// </summary>
        private void SetLanguage()
        {
            SetAsAdminText = MToolKit.MVVM.Framework.LanguageHelper.CurrentPackage["Key_VideoView_SetAsAdminText"];
            SetAsMaxWinText = MToolKit.MVVM.Framework.LanguageHelper.CurrentPackage["Key_VideoView_SetAsMaxWin"];
            OpenCameraText = MToolKit.MVVM.Framework.LanguageHelper.CurrentPackage["Key_VideoView_OpenVdieoDeviceText"];
            CloseCameraText = MToolKit.MVVM.Framework.LanguageHelper.CurrentPackage["Key_VideoView_CloseCameraText"];
            OpenMicText = MToolKit.MVVM.Framework.LanguageHelper.CurrentPackage["Key_VideoView_OpenMicaroPhoneText"];
            CloseMicText = MToolKit.MVVM.Framework.LanguageHelper.CurrentPackage["Key_VideoView_CloseMicText"];
            SetLeaveRoomText = MToolKit.MVVM.Framework.LanguageHelper.CurrentPackage["Key_VideoView_SetLeaveRoomText"];
        }
    }
}
