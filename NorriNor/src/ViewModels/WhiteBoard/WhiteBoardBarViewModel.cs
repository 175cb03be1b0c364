using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.EventHandlers;

namespace NorriNor.ViewModels.WhiteBoard
{
    /// <summary>
    /// The whiteboard and annotation tool bar. It starts from the state its opener keeps (dark
    /// background, owner, and whether undo, redo and clear can be used), follows the engine's
    /// reports of them, and pushes each tool to the drawing engine as a whiteboard message, such
    /// as "tool_undo".
    /// </summary>
    public class WhiteBoardBarViewModel : BaseViewModel
    {
        private static WhiteBoardBarViewModel current;
        private bool isDarkMode, undoEnable, redoEnable, clearEnable;

        public WhiteBoardBarViewModel(bool isDarkMode, bool isOwner, bool undoEnable, bool redoEnable, bool clearEnable, bool isWhiteBoard)
        {
            IsDarkMode = isDarkMode;
            IsOwner = isOwner;
            UndoEnable = undoEnable;
            RedoEnable = redoEnable;
            ClearEnable = clearEnable;
            IsWhiteBoard = isWhiteBoard;
            // One bar is open at a time: the newest model takes the engine's reports over from
            // the one before.
            if (current != null)
                EventAggregator<WhiteBoardArg>.Instance.Event -= current.WhiteBoardHandle;
            current = this;
            EventAggregator<WhiteBoardArg>.Instance.Event += WhiteBoardHandle;
        }

        public bool IsDarkMode { get => isDarkMode; private set { isDarkMode = value; RaisePropertyChanged("IsDarkMode"); } }

        public bool IsOwner { get; }

        public bool UndoEnable { get => undoEnable; private set { undoEnable = value; RaisePropertyChanged("UndoEnable"); } }

        public bool RedoEnable { get => redoEnable; private set { redoEnable = value; RaisePropertyChanged("RedoEnable"); } }

        public bool ClearEnable { get => clearEnable; private set { clearEnable = value; RaisePropertyChanged("ClearEnable"); } }

        /// <summary>
        /// A whiteboard of the meeting, not the annotation of a shared screen.
        /// </summary>
        public bool IsWhiteBoard { get; }

        /// <summary>
        /// Pushes the tool named by the parameter, such as "tool_pen", "tool_undo" or "tool_clear".
        /// </summary>
        public ICommand ToolCommand { get; set; }

        /// <summary>
        /// Switches the background between dark and light, for every member.
        /// </summary>
        public ICommand BgColorCommand { get; set; }

        public ICommand CloseCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            ToolCommand = new DelegateCommand<string>(tool => Push(tool, null));
            BgColorCommand = new DelegateCommand<object>(_ =>
            {
                IsDarkMode = !IsDarkMode;
                Push("BgColorChange", IsDarkMode);
            });
            CloseCommand = new DelegateCommand<object>(_ => Push("CloseCommentsBar", null));
        }

        private static void Push(string type, object message)
        {
            EventAggregator<WhiteBoardArg>.Instance.Publish(nameof(Sync_Way.Push), new WhiteBoardArg { Type = type, Message = message });
        }

        /// <summary>
        /// The engine's reports ("Receive"): whether undo, redo and clear can be used, and the
        /// background a member chose. A report that is not a bool changes nothing.
        /// </summary>
        private void WhiteBoardHandle(object sender, WhiteBoardArg arg)
        {
            if (sender as string != nameof(Sync_Way.Receive) || !(arg.Message is bool value))
                return;
            switch (arg.Type)
            {
                case "UndoEnable":
                    UndoEnable = value;
                    break;
                case "RedoEnable":
                    RedoEnable = value;
                    break;
                case "ClearEnable":
                    ClearEnable = value;
                    break;
                case "BgColorChange":
                    IsDarkMode = value;
                    break;
            }
        }

        protected override void RegisterLanguageHandle()
        {
        }
    }
}
