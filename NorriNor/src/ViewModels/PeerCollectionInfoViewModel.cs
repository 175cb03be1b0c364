using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CallService.EventArgs;
using MToolKit.MVVM.Framework;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// The meeting's media connections (one a peer), as the call layer reports them, while the
    /// window is open.
    /// </summary>
    public class PeerCollectionInfoViewModel : BaseViewModel
    {
        public ObservableCollection<PeerConnectionInfoArg.ConnectionInfoClass> ConnectionInfos { get; } = new ObservableCollection<PeerConnectionInfoArg.ConnectionInfoClass>();

        public ICommand LoadedCommand { get; set; }

        public ICommand ClosedCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(_ => XmppService.EventAggregator.EventAggregator<PeerConnectionInfoArg>.Instance.Subscribe(PeerConnectionInfoHandle, null));
            ClosedCommand = new DelegateCommand<object>(_ => XmppService.EventAggregator.EventAggregator<PeerConnectionInfoArg>.Instance.Unsubscribe(PeerConnectionInfoHandle, null));
        }

        /// <summary>
        /// A connection already listed is replaced by its new state.
        /// </summary>
        private void PeerConnectionInfoHandle(object sender, PeerConnectionInfoArg arg)
        {
            if (arg.ConnectionInfo == null) return;
            Application.Current.Dispatcher.Invoke(() =>
            {
                var old = ConnectionInfos.FirstOrDefault(c => c.PeerConnectionId == arg.ConnectionInfo.PeerConnectionId);
                if (old != null)
                    ConnectionInfos[ConnectionInfos.IndexOf(old)] = arg.ConnectionInfo;
                else
                    ConnectionInfos.Add(arg.ConnectionInfo);
            });
        }

        protected override void RegisterLanguageHandle()
        {
        }
    }
}
