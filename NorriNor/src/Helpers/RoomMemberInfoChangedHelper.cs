/*
 * Turns the video view model's current layout into conference stream requests and recording layout
 * strings, and also handles incoming preview frames and remote cursor data. Init subscribes two
 * event handlers: each preview frame is either dropped, with its unmanaged buffer freed, or handed
 * to VideoPreviewProcessor, and cursor updates are applied to the large preview on the UI
 * dispatcher. RequistVideoContact reads the mode, lets a per-mode builder append "number:WxH,"
 * entries to one StringBuilder, and Request trims and sends that text, keeping it in
 * RequestNumberString. Each resolution comes from the member's vstreamProperty list when it has
 * entries, and otherwise from a fixed table keyed by height. The two request methods share one
 * lock, so video and audio requests never interleave.
 */
using CallService;
using MToolkit.Log;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NorriNor.Enums;
using NorriNor.Models;
using NorriNor.Models.Conference;
using NorriNor.Services;
using NorriNor.ViewModels;
using XmppService.EventAggregator;

namespace NorriNor.Helpers
{
    public class RoomMemberInfoChangedHelper
    {

        /// <summary>
        /// Shared by RequistVideoContact and RequistAudioContact, so only one of them builds and
        /// sends a request at a time.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// The last video request sent, with its trailing comma removed, such as
        /// "1001:640x360,1002:320x180". It is "" after an empty request (no video).
        /// </summary>
        public static string RequestNumberString = "";

        /// <summary>
        /// Read on the event thread without a lock; volatile makes each read see the latest write
        /// from another thread. While it is true, incoming preview frames are dropped.
        /// </summary>
        public static volatile bool isDrawing = false;

        /// <summary>
        /// Subscribes the preview-frame and cursor handlers; call it once, because each call adds
        /// another subscription.
        /// </summary>
        public static void Init()
        {
            EventAggregator<XmppService.EventArgs.VideoPreviewARGBEventArg>.Instance.Subscribe(CONF_VideoPreviewUpdate, null);
            EventAggregator<XmppService.EventArgs.MouseDataEventArg>.Instance.Subscribe(CONF_MouseDataUpdate, null);
            
        }

        /// <summary>
        /// Decodes encoded image bytes into a BitmapImage; OnLoad makes EndInit read the whole
        /// stream, so the stream can be closed before the image is returned.
        /// </summary>
        public static ImageSource ByteToImage(byte[] imageData)
        {
            BitmapImage bmp = new BitmapImage();
            MemoryStream ms = new MemoryStream(imageData);
            bmp.BeginInit();
            bmp.CacheOption = BitmapCacheOption.OnLoad;
            bmp.StreamSource = ms;
            bmp.EndInit();
            ms.Close();
            ms.Dispose();
            return bmp;
        }

        /// <summary>
        /// Runs on whatever thread raises the event, which the log line records with the member
        /// number.
        /// </summary>
        private static void CONF_VideoPreviewUpdate(object arg1, XmppService.EventArgs.VideoPreviewARGBEventArg arg2)
        {
            Console.WriteLine("当前线程Id：" + Thread.CurrentThread.ManagedThreadId + " Number：" + arg2.Number);



            // A frame is dropped when drawing is in progress, when a ShareView window is open, or
            // when a WirelessShareView window is open; only when none of these hold does it reach
            // ProcessFrame.
            if (!(!isDrawing && !WindowOprHelper.IsExist("ShareView")) || WindowOprHelper.IsExist("WirelessShareView"))
            {
                // The frame's ARGB data is unmanaged memory, so a dropped frame has its buffer
                // released here.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(arg2.Data_argb);
            }
            else
                VideoPreviewProcessor.ProcessFrame(arg2);
        }

        /// <summary>
        /// Applies remote cursor updates to the large preview, and only in SizeChart mode.
        /// </summary>
        private static void CONF_MouseDataUpdate(object arg1, XmppService.EventArgs.MouseDataEventArg arg)
        {
            // The event can arrive on a non-UI thread, so the view model is updated through the
            // dispatcher, asynchronously.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;


                    if (vm.Mode == VideoStyleEnum.SizeChart)
                    {
                        // No large preview means there is nothing to draw a cursor on, so the
                        // update is ignored.
                        if (vm.MaxPreviewInfo == null)
                            return;

                        // A message with image data carries a new cursor shape and its full
                        // rectangle; one without data only moves the current cursor.
                        if (arg.Data != null)
                        {
                            vm.MaxPreviewInfo.MouseImageFrame = PngToImageSource(arg.Data);

                            vm.MaxPreviewInfo.MouseImageRect = new Rect()
                            {
                                X = arg.PositionX,
                                Y = arg.PositionY,
                                Width = arg.Width,
                                Height = arg.Height
                            };

                            // The cursor is hidden while the laser pointer is active, even if the
                            // sender reports it as shown.
                            vm.MaxPreviewInfo.MouseImageVisibility = arg.isMouseShow && !vm.LaserActive;
                        }
                        else
                        {
                            // Rect is a struct, so the property returns a copy; the copy is edited
                            // and assigned back, which keeps the old width and height.
                            var temp = vm.MaxPreviewInfo.MouseImageRect;
                            temp.X = arg.PositionX;
                            temp.Y = arg.PositionY;

                            vm.MaxPreviewInfo.MouseImageRect = temp;
                            vm.MaxPreviewInfo.MouseImageVisibility = arg.isMouseShow && !vm.LaserActive;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the stack trace is logged, and the exception is swallowed so the
                    // dispatcher keeps running.
                    LogHelper.LogError(ex.StackTrace);
                }
            }));
        }

        /// <summary>
        /// OnLoad lets the using block dispose the stream after EndInit, and Freeze makes the image
        /// usable from other threads.
        /// </summary>
        private static ImageSource PngToImageSource(byte[] pngData)
        {
            using (var memoryStream = new MemoryStream(pngData))
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = memoryStream;
                bitmapImage.EndInit();
                bitmapImage.Freeze(); // 防止后续线程访问问题
                return bitmapImage;
            }
        }

        /// <summary>
        /// Encodes the bitmap as PNG into memory and decodes it back as a frozen BitmapImage.
        /// </summary>
        public static BitmapImage ConvertWriteableBitmapToBitmapImage(WriteableBitmap wbm)
        {
            BitmapImage bmp = new BitmapImage();
            using (var ms = new MemoryStream())
            {
                // 将 WriteableBitmap 保存到 MemoryStream
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(wbm));
                encoder.Save(ms);
                // The encoder leaves the stream at its end; rewinding to 0 lets the decoder read
                // the PNG from the start.
                ms.Position = 0;

                bmp.BeginInit();
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.StreamSource = ms;
                bmp.EndInit();
                bmp.Freeze();
            }
            return bmp;
        }

        /// <summary>
        /// FileMode.Create replaces any existing file at filePath.
        /// </summary>
        public static void SaveBitmapImageIntoFile(BitmapImage bitmapImage, string filePath)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
            using (var stream = new FileStream(filePath, FileMode.Create))
            {
                encoder.Save(stream);
            }
        }

        /// <summary>
        /// Removes only the preview-frame subscription; the cursor handler stays subscribed.
        /// </summary>
        public static void UnInit()
        {
            EventAggregator<XmppService.EventArgs.VideoPreviewARGBEventArg>.Instance.Unsubscribe(CONF_VideoPreviewUpdate, null);
        }

        /// <summary>
        /// Sends the video stream request for the current layout: none while only sharing, and
        /// nothing at all while a share view or whiteboard sharing is active.
        /// </summary>
        public static void RequistVideoContact()
        {
            lock (_lock)
            {
                VideoViewModel videoVm = ViewModelLocator.GetInstance().VideoVM;
                if (videoVm.IsOnlyShare)
                    return;
                if (!WindowOprHelper.IsExist("ShareView")&&!WindowOprHelper.IsExist("WirelessShareView")&&!videoVm.CurrentOperation.IsWhiteboardSharing)
                {
                    VideoStyleEnum mode = videoVm.Mode;

                    // Clearing the network-state records is queued on the UI thread and may run
                    // after the request below has been sent.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MemberNetStateManager.Instance.Clear();
                    }));

                    System.Text.StringBuilder numbers = new System.Text.StringBuilder();
                    if (mode == VideoStyleEnum.Tiled)
                    {
                        // Tiled mode never uses the self-large layout, so it is turned off here if
                        // it was on.
                        if (videoVm.IsSelfLargeMode)
                        {
                            videoVm.IsSelfLargeMode = false;
                            CallService.ConferenceService.ChangeSmallOrTiled();
                        }
                        TileModelRequestVideoConnect(videoVm, numbers);
                    }
                    else if (mode == VideoStyleEnum.Main)
                    {
                        // The self-large layout follows whether the large preview shows the user's
                        // own number: it is switched on when it does and off when it does not, and
                        // it is left alone when it already matches.
                        if (videoVm.MaxPreviewInfo.Number == UserInfoDPLService.UserAccount.Number && !videoVm.IsSelfLargeMode)
                        {
                            videoVm.IsSelfLargeMode = true;
                            CallService.ConferenceService.ChangeLargeOrMain();
                        }
                        else if (videoVm.MaxPreviewInfo.Number != UserInfoDPLService.UserAccount.Number && videoVm.IsSelfLargeMode)
                        {
                            videoVm.IsSelfLargeMode = false;
                            CallService.ConferenceService.ChangeSmallOrTiled();
                        }
                        MainModelRequestVideoConnect(videoVm, numbers);
                    }
                    else if (mode == VideoStyleEnum.SizeChart)
                    {
                        if (videoVm.MaxPreviewInfo.Number == UserInfoDPLService.UserAccount.Number && !videoVm.IsSelfLargeMode)
                        {
                            videoVm.IsSelfLargeMode = true;
                            CallService.ConferenceService.ChangeLargeOrMain();
                        }
                        else if (videoVm.MaxPreviewInfo.Number != UserInfoDPLService.UserAccount.Number && videoVm.IsSelfLargeMode)
                        {
                            videoVm.IsSelfLargeMode = false;
                            CallService.ConferenceService.ChangeSmallOrTiled();
                        }

                        SizeChartRequestVideoConnnect(videoVm, numbers);
                    }
                    else
                    {
                        // Modes other than these three request no video, and the builder stays
                        // empty.
                        CallService.ConferenceService.RequestVideoStream("", CallService.Enum.RequestVideoStreamType.Up);
                        RequestNumberString = "";
                    }
                    // Called for every mode, so an empty builder leads to an empty request as
                    // well.
                    Request(numbers);
                }
            }
        }

        public static void RequistAudioContact()
        {
            lock (_lock)
            {
                VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
                if (vm.IsOnlyShare)
                    return;

                var numbers = vm.MemberShowInfo.Where(x => !x.IsCloseMic && x.IsPlay && !x.IsSelf).Select(x => x.Number);
                ConferenceService.RequestAudioStream(numbers.ToList());
            }
        }

        /// <summary>
        /// Each entry is appended with a trailing comma, so the last character is cut. For example,
        /// "1001:640x360," is sent as "1001:640x360". An empty builder sends an empty request and clears
        /// RequestNumberString.
        /// </summary>
        private static void Request(System.Text.StringBuilder numbers)
        {
            if (numbers.Length > 0)
            {
                numbers = numbers.Remove(numbers.Length - 1, 1);
                string temp = numbers.ToString();
                // If the builder held only a comma, temp is empty; nothing is sent and
                // RequestNumberString keeps its old value.
                if (!string.IsNullOrEmpty(temp))
                {
                    LogHelper.LogInfo("get video number:" + temp);
                    CallService.ConferenceService.RequestVideoStream(temp);
                    RequestNumberString = temp;
                }       
            }
            else
            {
                RequestNumberString = "";
                CallService.ConferenceService.RequestVideoStream("", CallService.Enum.RequestVideoStreamType.Up);
            }
        }

        /// <summary>
        /// Requests every visible remote member that plays with video open, and only on an SRS
        /// server. For example, member 1001 with no stream properties adds "1001:640x360,".
        /// </summary>
        private static void TileModelRequestVideoConnect(VideoViewModel videoVm, System.Text.StringBuilder numbers)
        {
            foreach (MemberInfoModel info in videoVm.CurrentShowList.Where(x => !x.IsSelf))
            {
                if (videoVm.IsSrsServer)
                {
                    if (!info.IsCloseVideo && info.IsPlay)
                    {
                        string resolution = GetResolutionFromvstreamProperty(info, 1, 360);
                        numbers.Append(info.Number + ":" + resolution + ",");
                    }
                }
            }
        }

        /// <summary>
        /// Adds the large preview member at 1080 or 720 and, on an SRS server, the small preview
        /// member at its lowest level.
        /// </summary>
        private static void SizeChartRequestVideoConnnect(VideoViewModel videoVm, System.Text.StringBuilder numbers)
        {
            MemberInfoModel maxMember = videoVm.MaxPreviewInfo;
            MemberInfoModel miniMember = videoVm.MiniPreviewInfo;
            // A large member whose number starts with "109", or any large member when there is no
            // small preview, gets the 1080 default. In this branch the self check is not made, and
            // a screen source is requested even when its video is closed.
            if (maxMember.Number.StartsWith("109") || (!maxMember.Number.StartsWith("109") && miniMember == null))
            {
                if (maxMember.IsPlay && (!maxMember.IsCloseVideo || maxMember.IsScreen))
                {
                    string resolution = GetResolutionFromvstreamProperty(maxMember, 0, 1080);
                    numbers.Append(maxMember.Number + ":" + resolution + ",");
                }
            }
            else
            {
                // Otherwise the large member is requested at a 720 default, and only when it is
                // remote, playing and has video open.
                if (!maxMember.IsSelf && maxMember.IsPlay && !maxMember.IsCloseVideo)
                {
                    string resolution = GetResolutionFromvstreamProperty(maxMember, 0, 720);
                    numbers.Append(maxMember.Number + ":" + resolution + ",");
                }
            }

            if (miniMember != null && !miniMember.IsSelf)
            {
                if (videoVm.IsSrsServer)
                {
                    if (miniMember.IsPlay && !miniMember.IsCloseVideo)
                    {
                        // Level "l" selects the lowest stream this member offers, with 320x180 as
                        // the default.
                        string resolution = GetResolutionFromvstreamProperty(miniMember, 0, 180, "l");
                        numbers.Append(miniMember.Number + ":" + resolution + ",");
                    }
                }
            }
            LogHelper.LogInfo("SizeChartRequestVideoConnnect:" + numbers);
        }

        /// <summary>
        /// Requests the large member at 720, and then, on an SRS server only, every other visible
        /// remote member at 180. Both sizes are picked by GetNextResolution.
        /// </summary>
        private static void MainModelRequestVideoConnect(VideoViewModel videoVm, System.Text.StringBuilder numbers)
        {
            if (!videoVm.MaxPreviewInfo.IsSelf && videoVm.MaxPreviewInfo.IsPlay && !videoVm.MaxPreviewInfo.IsCloseVideo)
            {
                string resolution = GetNextResolution(videoVm.MaxPreviewInfo, 720);
                numbers.Append(videoVm.MaxPreviewInfo.Number + ":" + resolution + ",");
            }
            foreach (MemberInfoModel info in videoVm.CurrentShowList.Where(x => !x.IsSelf && x.Number != videoVm.MaxPreviewInfo.Number))
            {
                if (videoVm.IsSrsServer)
                {
                    if (!info.IsCloseVideo && info.IsPlay)
                    {
                        string resolution = GetNextResolution(info, 180);
                        numbers.Append(info.Number + ":" + resolution + ",");
                    }
                }
            }
        }

        /// <summary>
        /// When the member offers streams but none at exactly aimResolution, this returns the
        /// tallest stream below it. For example, heights 1080, 540 and 270 with aim 720 give the
        /// 540 entry as "WxH".
        /// </summary>
        private static string GetNextResolution(MemberInfoModel member, int aimResolution)
        {
            if (member.vstreamProperty != null && member.vstreamProperty.FirstOrDefault(x => x.height == aimResolution) == null)
            {
                var nextProperty = member.vstreamProperty.OrderByDescending(x => x.height).
                    FirstOrDefault(x => x.height < aimResolution);
                if (nextProperty != null)
                {
                    return nextProperty.width.ToString() + "x" + nextProperty.height.ToString();
                }
            }

            // Reached when there are no stream properties, when one matches the aim height
            // exactly, or when none is lower; the result then comes from the fixed table, so an
            // exact match returns the table's width. Unknown heights map to 320x180.
            switch (aimResolution)
            {
                case 180:
                    return 320.ToString() + "x" + 180.ToString();
                case 360:
                    return 640.ToString() + "x" + 360.ToString();
                case 720:
                    return 1280.ToString() + "x" + 720.ToString();
                case 1080:
                    return 1920.ToString() + "x" + 1080.ToString();
                default:
                    return 320.ToString() + "x" + 180.ToString();
            }
        }

        /// <summary>
        /// Picks one of the member's offered streams by level, or uses a fixed size for
        /// defaultheight when it offers none.
        /// </summary>
        private static string GetResolutionFromvstreamProperty(MemberInfoModel member, int type, int defaultheight, string level = "")
        {
            if (member.vstreamProperty != null && member.vstreamProperty.Length > 0)
            {
                if (string.IsNullOrEmpty(level))
                {
                    // Without an explicit level, the level comes from the service for the given
                    // type, such as 0 for the large view and 1 for tiles.
                    level = ConferenceService.GetLevelByType(type);
                }

                // The sorted array is written back to the member, so its vstreamProperty stays
                // ordered tallest first after this call.
                member.vstreamProperty = member.vstreamProperty.OrderByDescending(v => v.height).ToArray();
                var index = 0;
                // The level maps to a position in the sorted list: "l" is the last of two or three
                // entries, "m" is the middle of three, and any other level, or a list of four or
                // more, gives the tallest. For example, heights 180, 720 and 360 with level "l"
                // sort to 720, 360, 180 and give the 180 entry.
                switch (member.vstreamProperty.Length)
                {
                    case 1:
                        index = 0;
                        break;

                    case 2:
                        index = level == "l" ? 1 : 0;
                        break;

                    case 3:
                        index = level == "m" ? 1 : (level == "l" ? 2 : 0);
                        break;

                    default:
                        index = 0;
                        break;
                }

                return member.vstreamProperty[index].width.ToString() + "x" + member.vstreamProperty[index].height.ToString();
            }

            switch (defaultheight)
            {
                case 180:
                    return 320.ToString() + "x" + 180.ToString();
                case 360:
                    return 640.ToString() + "x" + 360.ToString();
                case 720:
                    return 1280.ToString() + "x" + 720.ToString();
                case 1080:
                    return 1920.ToString() + "x" + 1080.ToString();
                default:
                    return 320.ToString() + "x" + 180.ToString();
            }
        }

        /// <summary>
        /// Compares two comma-separated lists without regard to order: the counts must be equal,
        /// and each entry of the first must appear in the second.
        /// </summary>
        private static bool CompareNumbersIsSame(string numbers, string previewNumbers)
        {
            var arrNumbers = numbers.Split(new char[] { ',' });
            var arrPreviewNumbers = previewNumbers.Split(new char[] { ',' });
            if (arrNumbers.Length != arrPreviewNumbers.Length)
                return false;
            foreach (string s in arrNumbers)
            {
                if (!arrPreviewNumbers.Contains(s))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool GetIsShareScreen()
        {
            return false;
        }

        /// <summary>
        /// Builds the "number:size" entries that describe the current layout for recording, with
        /// "0x0" for a member that shows no video and Self labels for the local user.
        /// </summary>
        public static string[] GetRecordingInfoArray(VideoViewModel videoVm)
        {
            var result = new System.Collections.Generic.List<string>();
            if (WindowOprHelper.IsExist("ShareView"))
            {
                // Adding the int 109 to a string concatenates them, so the share entry is "109"
                // followed by the user's number.
                result.Add(109 + UserInfoDPLService.UserAccount.Number + ":" + "SelfShare");
                // The first shown member is taken as the local user; the list must not be empty,
                // or the indexer throws.
                bool isShareCloseVideo = videoVm.MemberShowInfo[0].IsCloseVideo;
                result.Add(UserInfoDPLService.UserAccount.Number + ":" + (isShareCloseVideo ? "0x0" : "SelfSmall"));
            }
            else
            {
                VideoStyleEnum mode = videoVm.Mode;
                switch (mode)
                {
                    case VideoStyleEnum.Tiled:
                        foreach (MemberInfoModel memberInfo in videoVm.CurrentShowList)
                        {
                            if (memberInfo.IsSelf)
                            {
                                if (!memberInfo.IsCloseVideo)
                                {
                                    result.Add(memberInfo.Number + ":" + "SelfNormal");
                                }
                                else
                                {
                                    result.Add(memberInfo.Number + ":" + "0x0");
                                }
                            }
                            else
                            {
                                if (!memberInfo.IsCloseVideo && memberInfo.IsPlay)
                                {
                                    string resolution = GetResolutionFromvstreamProperty(memberInfo, 1, 360);
                                    result.Add(memberInfo.Number + ":" + resolution);
                                }
                                else
                                {
                                    result.Add(memberInfo.Number + ":" + "0x0");
                                }
                            }
                        }

                        break;

                    // Main mode adds nothing, so the result is an empty array.
                    case VideoStyleEnum.Main:
                        break;

                    case VideoStyleEnum.SizeChart:
                        // Follows the same branch and default sizes as
                        // SizeChartRequestVideoConnnect, but it also lists self and closed
                        // members, with labels or "0x0".
                        if (videoVm.MaxPreviewInfo.Number.StartsWith("109") || (!videoVm.MaxPreviewInfo.Number.StartsWith("109") && videoVm.MiniPreviewInfo == null))
                        {
                            if (videoVm.MaxPreviewInfo.IsSelf)
                            {
                                if (!videoVm.MaxPreviewInfo.IsCloseVideo)
                                {
                                    result.Add(videoVm.MaxPreviewInfo.Number + ":" + "SelfNormal");
                                }
                                else
                                {
                                    result.Add(videoVm.MaxPreviewInfo.Number + ":" + "0x0");
                                }
                            }
                            else
                            {
                                if (videoVm.MaxPreviewInfo.IsPlay && (!videoVm.MaxPreviewInfo.IsCloseVideo || videoVm.MaxPreviewInfo.IsScreen))
                                {
                                    string resolution = GetResolutionFromvstreamProperty(videoVm.MaxPreviewInfo, 0, 1080);
                                    result.Add(videoVm.MaxPreviewInfo.Number + ":" + resolution);
                                }
                                else
                                {
                                    result.Add(videoVm.MaxPreviewInfo.Number + ":" + "0x0");
                                }
                            }
                        }
                        else
                        {
                            if (videoVm.MaxPreviewInfo.IsSelf)
                            {
                                if (!videoVm.MaxPreviewInfo.IsCloseVideo)
                                {
                                    result.Add(videoVm.MaxPreviewInfo.Number + ":" + "SelfNormal");
                                }
                                else
                                {
                                    result.Add(videoVm.MaxPreviewInfo.Number + ":" + "0x0");
                                }
                            }
                            else
                            {
                                if (videoVm.MaxPreviewInfo.IsPlay && !videoVm.MaxPreviewInfo.IsCloseVideo)
                                {
                                    string resolution = GetResolutionFromvstreamProperty(videoVm.MaxPreviewInfo, 0, 720);
                                    result.Add(videoVm.MaxPreviewInfo.Number + ":" + resolution);
                                }
                                else
                                {
                                    result.Add(videoVm.MaxPreviewInfo.Number + ":" + "0x0");
                                }
                            }
                        }

                        if (videoVm.MiniPreviewInfo != null)
                        {
                            if (videoVm.MiniPreviewInfo.IsSelf)
                            {
                                // A local user who is presenting is recorded as "0x0" in the small
                                // preview.
                                if (videoVm.MiniPreviewInfo.IsPresent)
                                {
                                    result.Add(videoVm.MiniPreviewInfo.Number + ":" + "0x0");
                                }
                                else
                                {
                                    if (!videoVm.MiniPreviewInfo.IsCloseVideo)
                                        result.Add(videoVm.MiniPreviewInfo.Number + ":" + "SelfSmall");
                                    else
                                        result.Add(videoVm.MiniPreviewInfo.Number + ":" + "0x0");
                                }

                            }
                            else
                            {
                                if (videoVm.MiniPreviewInfo.IsPlay && !videoVm.MiniPreviewInfo.IsCloseVideo)
                                {
                                    string resolution = GetResolutionFromvstreamProperty(videoVm.MiniPreviewInfo, 0, 180, "l");
                                    result.Add(videoVm.MiniPreviewInfo.Number + ":" + resolution);
                                }
                                else
                                    result.Add(videoVm.MiniPreviewInfo.Number + ":" + "0x0");
                            }
                        }
                        break;

                    // Any other mode records only the user's own number with no video.
                    default:
                        result.Add(UserInfoDPLService.UserAccount.Number + ":" + "0x0");
                        break;
                }
            }
            return result.ToArray();
        }
    }
}
