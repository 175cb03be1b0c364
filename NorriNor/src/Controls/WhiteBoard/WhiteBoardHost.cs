using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.DwayneNeed.Interop;
using MToolKit.MVVM.Framework;
using NorriNor.EventHandlers;

namespace Controls.WhiteBoard
{
    /// <summary>
    /// The meeting window's whiteboard (VideoViewModel.HostElement): FlutterSharp puts the drawing
    /// engine's surface in as this decorator's child. It hands the engine the meeting it draws for,
    /// tells its owner when its size changes, and passes on the engine's request to show the restart
    /// button.
    /// </summary>
    public class WhiteBoardHost : AirspaceDecorator
    {
        private readonly TaskCompletionSource<bool> engineHosted = new TaskCompletionSource<bool>();
        private readonly List<Action> commentSizeChanged = new List<Action>();

        /// <summary>
        /// Called with the image path when the engine asks for its restart button ("ShowRestartBtn").
        /// </summary>
        public Action<string> ShowRestartBtnAction;

        public WhiteBoardHost()
        {
            SizeChanged += (s, e) => commentSizeChanged.ForEach(action => action());
            EventAggregator<WhiteBoardArg>.Instance.Event += WhiteBoardHandle;
            Unloaded += (s, e) => EventAggregator<WhiteBoardArg>.Instance.Event -= WhiteBoardHandle;
        }

        /// <summary>
        /// Once the engine is hosted, sends it the meeting's whiteboard session ("ConnectIM").
        /// </summary>
        public async Task ConnectIM(string ownerMzNumber, string sid, string nickName, string mzNumber, int roleType, bool allowOther, bool showNickName)
        {
            await engineHosted.Task;
            EventAggregator<WhiteBoardArg>.Instance.Publish(nameof(Sync_Way.Push), new WhiteBoardArg
            {
                Type = nameof(ConnectIM),
                Message = Session(ownerMzNumber, sid, nickName, mzNumber, roleType, allowOther, showNickName)
            });
        }

        /// <summary>
        /// The whiteboard session as the engine's "ConnectIM" takes it; the annotation of a shared
        /// screen (WhiteBoardViewModel) sends its engine the same.
        /// </summary>
        public static Dictionary<string, object> Session(string ownerMzNumber, string sid, string nickName, string mzNumber, int roleType, bool allowOther, bool showNickName)
        {
            return new Dictionary<string, object>
            {
                { nameof(ownerMzNumber), ownerMzNumber },
                { nameof(sid), sid },
                { nameof(nickName), nickName },
                { nameof(mzNumber), mzNumber },
                { nameof(roleType), roleType },
                { nameof(allowOther), allowOther },
                { nameof(showNickName), showNickName },
            };
        }

        /// <summary>
        /// The action runs each time the whiteboard's size changes.
        /// </summary>
        public void AddUpdateCommentSizeChanged(Action action)
        {
            commentSizeChanged.Add(action);
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            if (visualAdded != null)
                engineHosted.TrySetResult(true);
        }

        private void WhiteBoardHandle(object sender, WhiteBoardArg arg)
        {
            if (sender as string == nameof(Sync_Way.Receive) && arg.Type == "ShowRestartBtn")
                Dispatcher.Invoke(() => ShowRestartBtnAction?.Invoke(arg.Message as string));
        }
    }
}
