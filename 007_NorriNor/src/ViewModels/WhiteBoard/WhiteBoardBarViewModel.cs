using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.EventHandlers;

namespace NorriNor.ViewModels.WhiteBoard
{
    /// <summary>
    /// The whiteboard and annotation tool bar. It shows the state the meeting screen keeps (dark
    /// background, owner, and whether undo, redo and clear can be used) and pushes each tool to
    /// the drawing engine as a whiteboard message, such as "tool_undo".
    /// </summary>
    public class WhiteBoardBarViewModel : BaseViewModel
    {
        public WhiteBoardBarViewModel(bool isDarkMode, bool isOwner, bool undoEnable, bool redoEnable, bool clearEnable, bool isWhiteBoard)
        {
            IsDarkMode = isDarkMode;
            IsOwner = isOwner;
            UndoEnable = undoEnable;
            RedoEnable = redoEnable;
            ClearEnable = clearEnable;
            IsWhiteBoard = isWhiteBoard;
        }

        public bool IsDarkMode { get; private set; }

        public bool IsOwner { get; }

        public bool UndoEnable { get; }

        public bool RedoEnable { get; }

        public bool ClearEnable { get; }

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
                RaisePropertyChanged("IsDarkMode");
                Push("BgColorChange", IsDarkMode);
            });
            CloseCommand = new DelegateCommand<object>(_ => Push("CloseCommentsBar", null));
        }

        private static void Push(string type, object message)
        {
            EventAggregator<WhiteBoardArg>.Instance.Publish(nameof(Sync_Way.Push), new WhiteBoardArg { Type = type, Message = message });
        }

        protected override void RegisterLanguageHandle()
        {
        }
    }
}
