/*
 * A view model for a whiteboard window that hosts a FlutterSharp engine inside a WindowsFormsHost.
 * The constructor stores the session identity and builds the commands. InitializeCommand creates
 * the host and engine once on the UI dispatcher, then starts a task whose callback creates the
 * tools and sends the ConnectIM session to the plugin. ClosedCommand tells the plugin to leave,
 * disposes the engine, unsubscribes and removes the window instance chosen by role.
 * WhiteBoardHandle forwards pushed WhiteBoardArg messages to the plugin. The shared _flutterSharp
 * field is null before initialization and after a close, and each use checks it on the dispatcher.
 */
using AForge.Video.DirectShow;
using Controls.WhiteBoard;
using FlutterSharp.Framework.Services;
using MToolKit.MVVM.Framework;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Views;

namespace NorriNor.ViewModels
{
    public class WhiteBoardViewModel : BaseViewModel
    {
        /// <summary>
        /// Null before InitializeCommand runs and after a successful close; every access first
        /// checks for null.
        /// </summary>
        private FlutterSharp.Framework.Services.IFlutterSharp _flutterSharp;
        private bool _isTransparentMode = true;
        public bool IsTransparentMode
        {
            get => _isTransparentMode;
            set
            {
                if (_isTransparentMode != value)
                {
                    _isTransparentMode = value;
                    RaisePropertyChanged(nameof(IsTransparentMode));
                }
            }
        }
        /// <summary>
        /// The view reads its hosting element from HostElement; the field is set to null on close.
        /// </summary>
        private UIElement hostElement;
        public UIElement HostElement
        {
            get { return hostElement; }
            set
            {
                hostElement = value;
                RaisePropertyChanged(nameof(HostElement));
            }
        }
        /// <summary>
        /// 初始化Command
        /// </summary>
        public ICommand InitializeCommand { get; set; }
        /// <summary>
        /// 关闭Command
        /// </summary>
        public ICommand ClosedCommand { get; set; }
        /// <summary>
        /// 按钮Command
        /// </summary>
        public ICommand BtnCommand { get; set; }
        private string ownerMzNumber;
        private string sid;
        private string nickName;
        private string mzNumber;
        private int roleType;
        /// <summary>
        /// A value of 0 selects WhiteBoardView for removal on close; any other value selects
        /// "WhiteBoardParticipantView".
        /// </summary>
        public int RoleType => roleType;
        private bool allowOther;
        private bool showNickName;

        public WhiteBoardViewModel(string ownerMzNumber, string sid, string nickName, string mzNumber, int roleType, bool allowOther, bool showNickName)
        {
            this.ownerMzNumber = ownerMzNumber;
            this.sid = sid;
            this.nickName = nickName;
            this.mzNumber = mzNumber;
            this.roleType = roleType;
            this.allowOther = allowOther;
            this.showNickName = showNickName;

            // size[0] is the width and size[1] the height, so the array needs at least two
            // elements.
            InitializeCommand = new DelegateCommand<int[]>(size =>
            {
                // Removing the handler before adding it keeps exactly one subscription even if
                // this command runs several times.
                EventAggregator<WhiteBoardArg>.Instance.Event -= WhiteBoardHandle;
                EventAggregator<WhiteBoardArg>.Instance.Event += WhiteBoardHandle;
                // Invoke runs the block synchronously on the UI thread, where the WPF host and the
                // engine must be created.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // The engine is made once, in a host of the size the view asks for; the view
                    // finds its window through HostElement.
                    if (_flutterSharp != null)
                        return;
                    HostElement = new WindowsFormsHost { Width = size[0], Height = size[1] };
                    _flutterSharp = new FlutterSharp.Framework.FlutterSharp(HostElement);
                    // CreateWhiteBoardTask receives the callback that creates the tools and
                    // connects the session, and Start launches the returned task.
                    WindowHelper.CreateWhiteBoardTask(_flutterSharp, () =>
                    {
                        WindowHelper.CreateToolsUnderFlutter(_flutterSharp);
                        // The engine joins the session it draws for, as the meeting whiteboard's does
                        // (WhiteBoardHost.ConnectIM), but only this engine is told.
                        IxvovoPlugin plugin = _flutterSharp.Container.GetExportedValues<FlutterPlugin>().FirstOrDefault(p => p.Name == "IxvovoPlugin") as IxvovoPlugin;
                        plugin?.CallFlutter(nameof(WhiteBoardHost.ConnectIM), WhiteBoardHost.Session(ownerMzNumber, sid, nickName, mzNumber, roleType, allowOther, showNickName));
                    }).Start();
                }));
            });

            ClosedCommand = new DelegateCommand<object>(_ =>
            {
                // The engine is left and disposed only if it exists, is initialized and has an
                // open engine; the unsubscribe and window removal below run in every case.
                if (_flutterSharp != null && _flutterSharp.Initialized && _flutterSharp.Engine != null && !_flutterSharp.Engine.IsClosed)
                {
                    FlutterPlugin plugin = _flutterSharp.Container.GetExportedValues<FlutterPlugin>().FirstOrDefault(p => p.Name == "IxvovoPlugin");
                    (plugin as IxvovoPlugin)?.CallFlutter("LeaveWhiteBoard", string.Empty);
                    // The host is cleared before the engine is disposed, and the field is nulled
                    // so later calls see no engine.
                    HostElement = null;
                    _flutterSharp.Dispose();
                    _flutterSharp = null;
                }
                EventAggregator<WhiteBoardArg>.Instance.Event -= WhiteBoardHandle;
                if (roleType == 0)
                    WindowOprHelper.RemoveWindowInstance(nameof(WhiteBoardView));
                else
                    WindowOprHelper.RemoveWindowInstance("WhiteBoardParticipantView");
            });

            BtnCommand = new DelegateCommand<object>(_ =>
            {
            });
        }
        /// <summary>
        /// 切换摄像头
        /// </summary>
        public void ChangeScreenSource()
        {
            // Runs synchronously on the UI thread and does nothing if no engine exists.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if(_flutterSharp != null)
                {
                    // The plugin is found by its Name "IxvovoPlugin"; if none is found, the
                    // null-conditional call skips it silently.
                    IxvovoPlugin plugin = _flutterSharp.Container.GetExportedValues<FlutterPlugin>().FirstOrDefault(p => p.Name == "IxvovoPlugin") as IxvovoPlugin;
                    plugin?.CallFlutter("ChangeScreenSource", string.Empty);
                }
            }));
        }
        /// <summary>
        /// 白板协同功能
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg"></param>
        private void WhiteBoardHandle(object arg1, WhiteBoardArg arg)
        {
            // Only a sender that is the string "Push" (nameof of Sync_Way.Push) is handled; any
            // other sender, including one that is not a string, is ignored.
            string type = arg1 as string;
            if (type != null)
            {
                if (type == nameof(Sync_Way.Push))
                {
                    // "CloseCommentsBar" pushes are dropped and never reach the engine.
                    if(arg.Type == "CloseCommentsBar")
                    {
                        return;
                    }
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        if (_flutterSharp == null)
                            return;
                        // arg.Type becomes the method name sent to the plugin, and arg.Message
                        // becomes its argument.
                        FlutterPlugin plugin = _flutterSharp.Container.GetExportedValues<FlutterPlugin>().FirstOrDefault(p => p.Name == "IxvovoPlugin");
                        (plugin as IxvovoPlugin)?.CallFlutter(arg.Type, arg.Message);
                    }));
                }
            }
        }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {

        }

        protected override void RegisterLanguageHandle()
        {
        }
    }
}
