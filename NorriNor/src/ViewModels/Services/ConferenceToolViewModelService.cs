/*
 * Places and styles the in-meeting panel holding the chat and member tabs, relative to the video
 * window. Loaded either docks the panel to the video window's right edge or leaves it floating
 * near the right of the screen. DragMove switches the panel to the floating look, and
 * DragMoveClose docks it again when its left edge lies near the video's right edge. InitTab and
 * the tab handlers keep the tabs' show and close flags in step. SetAdsorptionVideoAndMoveRight
 * decides from the free screen space whether docking fits.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using NorriNor.Helpers;

namespace NorriNor.ViewModels.Services
{
    /// <summary>
    /// 会议界面服务逻辑
    /// </summary>
    public class ConferenceToolViewModelService
    {
        /// <summary>
        /// 在视频界面的基础上开启会议界面
        /// 因为开启会议界面必须在视频界面开启后，所以可以直接获取视频界面的属性进行
        /// 这里的主要目的是设置一些属性的初始化，让会议界面和视频界面联动
        /// </summary>
        public static void Loaded()
        {
            ConferenceToolViewModel viewModel = ViewModelLocator.GetInstance().ConferenceToolVM;

            //默认显示的是聊天Tab
            InitTab(0);

            //视频界面
            Window tmpVideo = WindowOprHelper.GetWindow("VideoView");
            //共享界面
            Window tmpSharView = WindowOprHelper.GetWindow("ShareView");
            //显示当前会议界面
            Window tmp = WindowOprHelper.GetWindow("ConferenceToolView");

            //初始化赋值窗口应吸附在视频界面
            if (viewModel.IsAdsorptionVideo)
            {
                //会议界面在右边
                tmp.Left = tmpVideo.Left + tmpVideo.Width;
                tmp.Top = tmpVideo.Top;
                tmp.Height = tmpVideo.Height;
                // No left border where the panel meets the video window, and square corners.
                // DragMove and DragMoveClose restore the four-unit border and radius when the
                // panel floats.
                tmp.BorderThickness = new Thickness(0, 1, 1, 1);
                viewModel.ToolCornerRadius = 0;

                //会议界面绝对定位在视频界面，拖动会产生子窗体的效果
                tmp.Owner = tmpVideo;
            }
            else
            {
                //绝对定位将无法使控件处于最顶层，这里需要手动置顶
                //如果开启共享
                if (tmpSharView != null)
                {
                    //会议界面置顶
                    tmp.Topmost = true;
                }
                else
                {
                    //当前显示的是会议界面应该绝对定位在视频界面
                    if (tmpVideo != null)
                        tmp.Owner = tmpVideo;
                }

                //设置吸附在视频界面
                SetAdsorptionVideoAndMoveRight(false);

                // The call above passes false, so IsAdsorptionVideo stays as it is. The panel is
                // only sized to 360 by 636 and moved to the right side of the screen.
                tmp.BorderThickness = new Thickness(4);
                viewModel.ToolCornerRadius = 4;
            }
        }

        /// <summary>
        /// 初始化tab
        /// </summary>
        public static void InitTab(int num = 0)
        {
            ConferenceToolViewModel vm = ViewModelLocator.GetInstance().ConferenceToolVM;
            // ShowTabNum counts the tabs shown before num is applied, and only shown tabs get
            // their close flag cleared.
            vm.ShowTabNum = 0;
            if (vm.IsShowChat)
            {
                vm.ShowTabNum += 1;
                vm.IsCloseChat = false;
            }
            else
            {
                
            }

            if (vm.IsShowMember)
            {
                vm.ShowTabNum += 1;
                vm.IsCloseMember = false;
            }
            else
            {

            }


            // num 1 hides chat and num 2 hides members; any other value closes whichever tab is
            // not shown. Example: with both tabs shown and num 0, ShowTabNum becomes 2 and both
            // close flags are cleared. IsCloseMember is then set back to true, leaving chat open.
            if (num == 1)
                vm.IsShowChat = false;
            else if (num == 2)
                vm.IsShowMember = false;
            else
            {
                if (vm.IsShowChat)
                    vm.IsCloseMember = true;
                else
                    vm.IsCloseChat = true;
            }
        }

        public static void Closed()
        {
            ConferenceToolViewModel vm = ViewModelLocator.GetInstance().ConferenceToolVM;
            vm.IsShowChat = false;
            vm.IsShowMember = false;
            vm.IsCloseMember = true;
            vm.IsCloseChat = true;

            WindowOprHelper.CloseWindow("ConferenceToolView");

        }

        /// <summary>
        /// 拖动会议界面逻辑
        /// </summary>
        public static void DragMove()
        {
            //会议界面
            Window tool = WindowOprHelper.GetWindow("ConferenceToolView");
            // Leaves the docked state: floating border and radius, and IsAdsorptionVideo false.
            // Owner is not changed here.
            tool.BorderThickness = new Thickness(4);
            ViewModelLocator.GetInstance().ConferenceToolVM.ToolCornerRadius = 4;
            ViewModelLocator.GetInstance().ConferenceToolVM.IsAdsorptionVideo = false;
        }

        public static void DragMoveing()
        {
        }
        /// <summary>
        /// 会议视频贴边逻辑
        /// </summary>
        public static void DragMoveClose()
        {
            //会议界面
            Window tool = WindowOprHelper.GetWindow("ConferenceToolView");
            //视频界面
            Window video = WindowOprHelper.GetWindow("VideoView");
            if (tool == null || video == null)
                return;
            // Snaps when the panel's left edge is within 15 units of the video's right edge, on
            // either side. Example: video Left 100 and Width 800 put the edge at 900. A panel at
            // Left 910 differs by 10, so it is pulled to 900 and given the video's top and height.
            if (System.Math.Abs(tool.Left - (video.Left + video.Width)) < 15)
            {
                tool.BorderThickness = new Thickness(0, 1, 1, 1);
                ViewModelLocator.GetInstance().ConferenceToolVM.ToolCornerRadius = 0;
                tool.Left = video.Left + video.Width;
                tool.Top = video.Top;
                tool.Height = video.Height;
                ViewModelLocator.GetInstance().ConferenceToolVM.IsAdsorptionVideo = true;
                tool.Owner = video;
            }
            else
            {
                tool.BorderThickness = new Thickness(4);
                ViewModelLocator.GetInstance().ConferenceToolVM.ToolCornerRadius = 4;
                ViewModelLocator.GetInstance().ConferenceToolVM.IsAdsorptionVideo = false;
            }

            //这是一个很特殊的情况：如果处于最大化状态，会议界面为了填充全部的屏幕，会重置宽高
            //所以要再用户拖动的时候，重新改变宽高，设置位置
            if (tool.Width == System.Windows.SystemParameters.WorkArea.Width && tool.Height == SystemParameters.WorkArea.Height && tool.Top > 0)
            {
                // Only a panel sized exactly to the work area and not at the top is resized. It
                // gets a fixed 300 by 520 size at a fixed offset from the video window's position.
                tool.Width = 300;
                tool.Height = 520;
                var pos = WindowOprHelper.GetWindowPosition("VideoView");
                tool.Left = pos.Left + 755;
                tool.Top = pos.Top + 42;
            }
        }
        /// <summary>
        /// 聊天Tab按下使用按下返回确定显示-隐藏ContentControl
        /// </summary>
        public static void ChatLeftButtonDown()
        {
            ConferenceToolViewModel vm = ViewModelLocator.GetInstance().ConferenceToolVM;
            vm.IsShowMember = false;
            vm.IsShowChat = true;
        }
        /// <summary>
        /// 成员Tab按下使用按下返回确定显示-隐藏ContentControl
        /// </summary>
        public static void MemberLeftButtonDown()
        {
            ConferenceToolViewModel vm = ViewModelLocator.GetInstance().ConferenceToolVM;
            vm.IsShowMember = true;
            vm.IsShowChat = false;
        }
        public static void SetAdsorptionVideoAndMoveRight(bool SetAdsorption = true, bool MoveRightNow = true)
        {
            Window video = WindowOprHelper.GetWindow("VideoView");
            Window tool = WindowOprHelper.GetWindow("ConferenceToolView");
            ConferenceToolViewModel vm = ViewModelLocator.GetInstance().ConferenceToolVM;

            var screens = Screen.AllScreens.OrderBy(s => s.Bounds.X).ToArray();

            Window window = Window.GetWindow(video);
            IntPtr Handle = new System.Windows.Interop.WindowInteropHelper(window).Handle;
            Screen screen = Screen.FromHandle(Handle);
            var dpi = System.Windows.Media.VisualTreeHelper.GetDpi(video);
            // Screen reports pixels, while WPF positions use device-independent units, so
            // working-area values are multiplied by this factor. At 150% scaling, a 1920-pixel
            // width becomes 1280 units.
            double realDip = 1 / dpi.PixelsPerDip;


            if (SetAdsorption)
            {
                if (video.WindowState == WindowState.Maximized)
                {
                    vm.IsAdsorptionVideo = false;
                }
                else
                {
                    // Docking is chosen only when more than 360 units, the width the panel is
                    // given below, remain right of the video window. Example: work area X 0 and
                    // width 1280 units, with video Left 100 and ActualWidth 800, leave 380, so
                    // docking is on.
                    if (screen.WorkingArea.X * realDip - video.Left + screen.WorkingArea.Width * realDip - video.ActualWidth > 360)
                        vm.IsAdsorptionVideo = true;
                    else
                        vm.IsAdsorptionVideo = false;
                }
            }

            if (MoveRightNow && tool != null)
            {
                // While a share window is open, the panel goes to that window's screen instead of
                // the video's; ShareView is checked before WirelessShareView. The unit factor
                // still comes from the video window.
                if (WindowOprHelper.IsExist("ShareView"))
                {
                    Window tmpWindow = WindowOprHelper.GetWindow("ShareView");
                    Handle = new System.Windows.Interop.WindowInteropHelper(tmpWindow).Handle;
                    screen = System.Windows.Forms.Screen.FromHandle(Handle);

                }
                else if (WindowOprHelper.IsExist("WirelessShareView"))
                {
                    Window tmpWindow = WindowOprHelper.GetWindow("WirelessShareView");
                    Handle = new System.Windows.Interop.WindowInteropHelper(tmpWindow).Handle;
                    screen = System.Windows.Forms.Screen.FromHandle(Handle);
                }

                //视频窗口和会议窗口位
                tool.Width = 360;
                tool.Height = 636;
                // The right edge sits 50 units in from the working area's right side, and the
                // panel is centred vertically in the working area.
                tool.Left = screen.WorkingArea.Right * realDip - tool.ActualWidth - 50;
                tool.Top = (screen.WorkingArea.Height * realDip - tool.ActualHeight) / 2 + screen.WorkingArea.Top * realDip;

            }

        }
    }
}
