/*
 * Static handlers for the call status window, each finding the window by its registered name
 * through WindowOprHelper and either closing it or starting a mouse drag.
 */
using NorriNor.Helpers;


namespace NorriNor.ViewModels.Services
{
    public class CallStatusViewmodelService
    {
        /// <summary>
        /// 窗口关闭
        /// </summary>
        public static void WinClosed()
        {
            WindowOprHelper.CloseWindow("CallStatusView");
        }
        /// <summary>
        /// 鼠标按下，拖动窗口
        /// </summary>
        public static void MouseleftButtonDownCommand()
        {
            WindowOprHelper.MoveWindow("CallStatusView");
        }
    }
}
