using System.Windows;
using NorriNor.Controls;
using NorriNor.EventHandlers;

namespace NorriNor.Helpers
{
    /// <summary>
    /// The no-network notice beside the tray: a small top-most window in the bottom-right corner of
    /// the screen, hosting NoNetGrid, shown when NetWorkHelper finds the server unreachable and
    /// closed when it is reached again (or by NoNetGrid's own buttons and retry).
    /// </summary>
    public class NotifyIconManager
    {
        /// <summary>
        /// 断网提示窗口，未显示时为null
        /// </summary>
        public static Window form;

        /// <summary>
        /// 开始监听网络状态
        /// </summary>
        public static void Init()
        {
            NetWorkHelper.NetWorkStausChangedEvent += NetWorkStausChanged;
        }

        private static void NetWorkStausChanged(NetWorkStatusChangedEventArg args)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (!args.IsContect)
                {
                    ShowNoNetForm();
                }
                else if (form != null)
                {
                    form.Close();
                    form = null;
                }
            });
        }

        private static void ShowNoNetForm()
        {
            if (form != null)
                return;
            form = new Window
            {
                Content = new NoNetGrid(),
                Width = 320,
                Height = 150,
                WindowStyle = WindowStyle.ToolWindow,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                Topmost = true,
                ShowActivated = false,
            };
            var workArea = SystemParameters.WorkArea;
            form.Left = workArea.Right - form.Width;
            form.Top = workArea.Bottom - form.Height;
            form.Closed += (s, e) => NoNetGrid.StopTimer();
            form.Show();
            NoNetGrid.StartTimer();
        }

        /// <summary>
        /// 鼠标离开提示：网络已恢复时关闭提示窗口
        /// </summary>
        public static void Form_MouseLeave()
        {
            if (form != null && NetWorkHelper.NetWorkIsRuning)
            {
                form.Close();
                form = null;
            }
        }
    }
}
