
/*
 * Counts down three seconds on the conference-over prompt and then closes it. WinLoad gives the
 * shared view model a new one-second DispatcherTimer, shows the title with （3） and hooks
 * Timer_Tick. Each tick rewrites the title from the static title and counter, and at zero calls
 * ExitConference. ExitConference stops the timer, puts the bare title back, clears both statics
 * and closes the window. The counter and title are static, so each call reads what the previous
 * one left.
 */
namespace NorriNor.ViewModels.Services
{
    /// <summary>
    /// 会议结束提示逻辑服务类
    /// </summary>
    class ConferenceOverNewViewModelService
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
            var viewModel = ViewModelLocator.GetInstance().ConferenceOverNewVm;
            i = 3;
            // 倒数3秒退出
            viewModel.Timer = new System.Windows.Threading.DispatcherTimer();
            viewModel.Timer.Interval = System.TimeSpan.FromSeconds(1);
            viewModel.Timer.Tick += Timer_Tick; ;
            // 抬头
            title = Helpers.ResourceHelper.LoadLanFromKey("ConfOver_Know");
            viewModel.Title = title + "（" + i + "）";
            viewModel.Timer.Start();
            // Lowered after the first display, so the ticks at one, two and three seconds show
            // （2）, （1） and （0）, and the third tick closes the window.
            i--;
        }

        /// <summary>
        /// 退出会议
        /// </summary>
        public static void ExitConference()
        {
            ConferenceOverNewViewModel viewModel = ViewModelLocator.GetInstance().ConferenceOverNewVm;
            // 重置时间
            viewModel.Title = title;

            // 停止倒计时
            viewModel.Timer.Stop();

            // 重置时间
            title = "";
            i = 0;
            Helpers.WindowOprHelper.CloseWindow("ConferenceOverNewView");
        }

        /// <summary>
        /// 倒数关闭触发事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private static void Timer_Tick(object sender, System.EventArgs e)
        {
            ConferenceOverNewViewModel viewModel = ViewModelLocator.GetInstance().ConferenceOverNewVm;
            // The count is shown before it is tested, so the last text seen is （0） just before
            // ExitConference runs.
            viewModel.Title = title + "（" + i + "）";
            if (i == 0)
            {
                viewModel.Timer.Stop(); ;
                ExitConference();
            }

            i--;
        }

    }
}
