/*
 * Runs the same three-second close countdown as the new-style prompt, but writes the count into
 * the view model's KnowBtnText instead of its Title. WinLoad starts a one-second DispatcherTimer
 * and shows the text with （3）. Timer_Tick shows the next count, and on the tick that shows （0） it
 * calls ExitConference. ExitConference stops the timer, restores the plain text, resets the
 * statics and closes the window. Because ExitConference is public, it can also be called on its
 * own to end the countdown early.
 */
using System;
using System.Windows.Threading;

namespace NorriNor.ViewModels.Services
{
    /// <summary>
    /// 会议结束提示逻辑服务类
    /// </summary>
    public class ConferenceOverViewModelService
    {
        /// <summary>
        /// 抬头
        /// </summary>
        private static string title = "";
        /// <summary>
        /// 倒计时
        /// </summary>
        private static int i = 0;

        /// <summary>
        /// 结束会议 3s倒计时
        /// </summary>
        public static void WinLoad()
        {
            var viewModel = ViewModelLocator.GetInstance().ConferenceOverVm;
            i = 3;
            // 倒数3秒退出
            viewModel.Timer = new DispatcherTimer();
            viewModel.Timer.Interval = TimeSpan.FromSeconds(1);
            viewModel.Timer.Tick += Timer_Tick; ;
            // 抬头
            title = Helpers.ResourceHelper.LoadLanFromKey("ConfOver_Know");
            viewModel.KnowBtnText = title + "（" + i + "）";
            viewModel.Timer.Start();
            i--;
        }

        /// <summary>
        /// 退出会议
        /// </summary>
        public static void ExitConference()
        {
            ConferenceOverViewModel viewModel = ViewModelLocator.GetInstance().ConferenceOverVm;
            // 重置时间
            viewModel.KnowBtnText = title;

            // 停止倒计时
            viewModel.Timer.Stop();

            // 重置时间
            title = "";
            i = 0;
            Helpers.WindowOprHelper.CloseWindow("ConferenceOverView");
        }

        /// <summary>
        /// 倒数关闭触发事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private static void Timer_Tick(object sender, EventArgs e)
        {
            ConferenceOverViewModel viewModel = ViewModelLocator.GetInstance().ConferenceOverVm;
            viewModel.KnowBtnText = title + "（" + i + "）";
            // Zero is tested only after it is displayed, so the last visible text is （0）. WinLoad
            // sets the counter back to 3 before any new countdown.
            if (i == 0)
            {
                viewModel.Timer.Stop(); ;
                ExitConference();
            }

            i--;
        }
    }
}
