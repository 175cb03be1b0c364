/*
 * Keeps one shared, ordered list of network statistics rows, one row per member number and media
 * type (0 for the audio rows, 1 for the video rows), and refreshes it from the JSON stats carried
 * by each CallStatsEventArg. UpdateAndAdd is the entry point. Under a static lock it passes
 * conference events to Conference12358Info and handles point-to-point events inline. Each path
 * parses the send and receive JSON, finds a row by Name and MediaType, and either updates its
 * fields in place or inserts a new row at a position that keeps a member's audio and video rows
 * together. GetP2PInfo flattens the rows into a delimited string of codes from GetDataType,
 * GetCodeStyle and GetNET, while Clear and RemoveByNum drop rows under the same lock; static width
 * and height fields remember the last remote resolution so that a change can call AdaptiveSize on
 * the video view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CallService.EventArgs;
using MToolkit.Log;
using Newtonsoft.Json;
using NorriNor.Enums;
using NorriNor.Helpers;
using NorriNor.Models.Conference;
using NorriNor.Services;
using NorriNor.ViewModels;

namespace NorriNor.Models
{
    /// <summary>
    /// The update methods keep their state either in the singleton's row list or in static fields,
    /// so the lock and the remembered sizes are shared by every instance.
    /// </summary>
    public class MemberNetStateManager
    {
        /// <summary>
        /// Created by the type's static initialization before first use, so Instance never returns
        /// null.
        /// </summary>
        private static readonly MemberNetStateManager instance = new MemberNetStateManager();

        public static MemberNetStateManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Static lock object; because it is static, it serializes the locked methods across every
        /// instance, not just the singleton.
        /// </summary>
        static object obj = new object();

        /// <summary>
        /// The rows themselves, where position matters: in the point-to-point path own audio sits
        /// at index 0 and own video at index 1, and in the conference path a member's audio and
        /// video rows are placed next to each other.
        /// </summary>
        private ObservableCollection<MemberState> memberStates = new ObservableCollection<MemberState>();

        private List<string> selfResolution = new List<string>();

        /// <summary>
        /// Private wrapper over memberStates. One lookup in Conference12358Info reads the field
        /// directly, which refers to the same collection.
        /// </summary>
        private ObservableCollection<MemberState> MemberStates
        {
            get { return memberStates; }
            set { memberStates = value; }
        }

        int peerid = 0;


        static double ImageWidth = 0;
        static double ImageHeight = 0;

        public static void Get12358Info()
        {
        }

        /// <summary>
        ///     获取网络信息
        /// </summary>
        /// <param name="Net"></param>
        /// <returns></returns>
        static string GetNET(string Net)
        {
            // Turns a selected-pair string of the form first-second into a numeric code. The first
            // type picks a block of five (local 0, stun 5, srflx 10, prflx 15, relay 20) and the
            // second adds an offset (local or host 0, stun 1, srflx 2, prflx 3, relay 4). Example:
            // "srflx-relay" gives 10 + 4 = 14. Matching is exact and case-sensitive, and host
            // appears only as the second part.
            switch (Net)
            {
                case "local-local":
                    return "0";
                case "local-host":
                    return "0";
                case "local-stun":
                    return "1";
                case "local-srflx":
                    return "2";
                case "local-prflx":
                    return "3";
                case "local-relay":
                    return "4";
                case "stun-local":
                    return "5";
                case "stun-host":
                    return "5";
                case "stun-stun":
                    return "6";
                case "stun-srflx":
                    return "7";
                case "stun-prflx":
                    return "8";
                case "stun-relay":
                    return "9";
                case "srflx-local":
                    return "10";
                case "srflx-host":
                    return "10";
                case "srflx-stun":
                    return "11";
                case "srflx-srflx":
                    return "12";
                case "srflx-prflx":
                    return "13";
                case "srflx-relay":
                    return "14";
                case "prflx-local":
                    return "15";
                case "prflx-host":
                    return "15";
                case "prflx-stun":
                    return "16";
                case "prflx-srflx":
                    return "17";
                case "prflx-prflx":
                    return "18";
                case "prflx-relay":
                    return "19";
                case "relay-local":
                    return "20";
                case "relay-host":
                    return "20";
                case "relay-stun":
                    return "21";
                case "relay-srflx":
                    return "22";
                case "relay-prflx":
                    return "23";
                case "relay-relay":
                    return "24";
                default:
                    // Any other pair, including null, an unknown type or "host-..." as the first
                    // part, falls through to 25, one past the largest mapped code.
                    return "25";
            }
        }

        /// <summary>
        ///     获取数据类型
        /// </summary>
        /// <param name="number"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private string GetDataType(string number, int type)
        {
            // Classifies a row for GetP2PInfo. MediaType 0 gives 0 for the own number and 1 for
            // others; MediaType 1 gives 2 for the own number and 3 for others.
            switch (type)
            {
                case 0:
                    // The own number matches either bare or with the "109" prefix, since the
                    // conference path stores own share audio under the prefixed form.
                    if (number == UserInfoDPLService.UserAccount.Number || number == "109" + UserInfoDPLService.UserAccount.Number)
                    {
                        return "0";
                    }
                    return "1";

                case 1:
                    if (number == UserInfoDPLService.UserAccount.Number || number == "109" + UserInfoDPLService.UserAccount.Number)
                    {
                        return "2";
                    }
                    return "3";
            }
            // Any MediaType other than 0 or 1 yields 4, which has no case in GetP2PInfo, so such
            // rows add nothing to its output.
            return "4";
        }

        /// <summary>
        ///     获取编码格式
        /// </summary>
        /// <param name="codingMethod"></param>
        /// <returns></returns>
        public static string GetCodeStyle(string codingMethod)
        {
            // Maps a codec name to a one-character code by substring tests in a fixed order: H264
            // gives 0, H265 gives 1, opus gives 2, and null, empty or anything else gives 3. The
            // tests are case-sensitive, so "h264" yields 3, and a name containing both H264 and
            // H265 yields 0 because H264 is checked first.
            if (string.IsNullOrEmpty(codingMethod))
            {
                return "3";
            }
            if (codingMethod.Contains("H264"))
            {
                return "0";
            }
            if (codingMethod.Contains("H265"))
            {
                return "1";
            }
            if (codingMethod.Contains("opus"))
            {
                return "2";
            }
            return "3"; ;
        }

        /// <summary>
        ///     获取P2P网络服务信息
        /// </summary>
        /// <returns></returns>
        public string GetP2PInfo()
        {
            // Each row becomes one record of comma-separated fields ending in a semicolon, and the
            // row's GetDataType code chooses which fields appear. An empty collection gives an
            // empty string. Example: an own audio row for own number N with BitStream 32,
            // LossPackage 0, CodecName "opus" and DelayTime 20 yields "0,N,32,0,2,20;".
            var str = "";
            foreach (var memberState in MemberStates)
            {
                var type = GetDataType(memberState.Name, memberState.MediaType);
                switch (type)
                {
                    case "0":
                        // Own audio: code, number, rate, loss, codec code and delay, with no
                        // jitter, unlike the other-audio record.
                        str = str + type + ",";
                        str = str + memberState.Name + ",";
                        str = str + memberState.BitStream + ",";
                        str = str + memberState.LossPackage + ",";
                        str = str + GetCodeStyle(memberState.CodecName) + ",";
                        str = str + memberState.DelayTime + ";";
                        break;

                    case "1":
                        // Other audio computes the same code again rather than reusing type, and
                        // its record adds Jitter before the codec code.
                        str = str + GetDataType(memberState.Name, memberState.MediaType) + ",";
                        str = str + memberState.Name + ",";
                        str = str + memberState.BitStream + ",";
                        str = str + memberState.LossPackage + ",";
                        str = str + memberState.Jitter + ",";
                        str = str + GetCodeStyle(memberState.CodecName) + ",";
                        str = str + memberState.DelayTime + ";";
                        break;

                    case "2":
                        // Own video puts the codec code before the loss, the reverse of the audio
                        // records. The GetNET pair code and the sender-side encode and rate fields
                        // follow, and Index closes the record.
                        str = str + GetDataType(memberState.Name, memberState.MediaType) + ",";
                        str = str + memberState.Name + ",";
                        str = str + memberState.BitStream + ",";
                        str = str + GetCodeStyle(memberState.CodecName) + ",";
                        str = str + memberState.LossPackage + ",";
                        str = str + memberState.Resolution + ",";
                        str = str + memberState.EncodeFrame + ",";
                        str = str + memberState.SentFrame + ",";
                        str = str + memberState.DelayTime + ",";
                        str = str + GetNET(memberState.Net) + ",";
                        str = str + memberState.SendDelay + ",";
                        str = str + memberState.Encodetime + ",";
                        str = str + memberState.TotalTargetKbps + ",";
                        str = str + memberState.MediaTargetKbps + ",";
                        str = str + memberState.Index + ";";
                        break;

                    case "3":

                        // Other video carries receive-side frame counts, jitter, decode and render
                        // times and RtcpRtt in place of the sender fields.
                        str = str + GetDataType(memberState.Name, memberState.MediaType) + ",";
                        str = str + memberState.Name + ",";
                        str = str + memberState.BitStream + ",";
                        str = str + GetCodeStyle(memberState.CodecName) + ",";
                        str = str + memberState.LossPackage + ",";
                        str = str + memberState.Resolution + ",";
                        str = str + memberState.ReceivedFrame + ",";
                        str = str + memberState.DecodedFrame + ",";
                        str = str + memberState.DelayTime + ",";
                        str = str + GetNET(memberState.Net) + ",";
                        str = str + memberState.Jitter + ",";
                        str = str + memberState.MaxDecodeMs + ",";
                        str = str + memberState.MaxRenderMs + ",";
                        str = str + memberState.RtcpRtt + ";";
                        break;
                }
            }

            return str;
        }

        /// <summary>
        ///     获取正在显示的端的编号
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        List<string> getCurrentNubmber(VideoViewModel vm)
        {
            // Collects the numbers of the members now on screen. In SizeChart mode these are only
            // the large and small preview members, each skipped if null. In any other mode they
            // are every entry of CurrentShowList, in order. An empty list comes back when nothing
            // is shown.
            List<string> numlist = new List<string>();
            if (vm.Mode == VideoStyleEnum.SizeChart)
            {
                //头尾两个端的编号 (正在显示的端编号)
                if (vm.MaxPreviewInfo != null)
                {
                    numlist.Add(vm.MaxPreviewInfo.Number);
                }
                if (vm.MiniPreviewInfo != null)
                {
                    numlist.Add(vm.MiniPreviewInfo.Number);
                }

            }
            else
            {
                //Current的端的编号 （正在显示的端编号）
                foreach (var item in vm.CurrentShowList)
                {
                    numlist.Add(item.Number);
                }
            }
            return numlist;

        }

        /// <summary>
        /// Last resolution seen for the remote point-to-point video. It starts at 0, so the first
        /// report only records it; P2PUpdateOtherVideo compares against it.
        /// </summary>
        static int oldP2pWidth = 0;
        static int oldP2pHeight = 0;
        /// <summary>
        /// Same tracking for incoming conference video whose number has the "109" prefix, kept
        /// apart from the point-to-point pair; see UpdateOtherVideo.
        /// </summary>
        static int oldShareWidth = 0;
        static int oldShareHeight = 0;

        /// <summary>
        ///     添加或者更新网络质量数据
        /// </summary>
        /// <param name="arg"></param>
        public void UpdateAndAdd(CallStatsEventArg arg)
        {
            // Serializes updates through the static obj. Clear and RemoveByNum lock on the
            // same object.
            lock (obj)
            {
                // The view model decides the path for each event, so a conference event never
                // reaches the point-to-point branch below.
                VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
                if (vm.IsConference)
                {
                    Conference12358Info(arg);
                }
                else
                {
                    // Each of the four stats strings is optional and handled on its own. Blank or
                    // whitespace strings are skipped, so an event may update only some rows.
                    if (!string.IsNullOrWhiteSpace(arg.audio_send_stats))
                    {
                        //显示自己的声音 数据
                        var good = JsonConvert.DeserializeObject<CallStatsModel>(arg.audio_send_stats);
                        // Own audio is keyed by the bare account number here, unlike the
                        // conference path, which uses the "109" form.
                        var selfaudio = MemberStates.FirstOrDefault(x => x.Name == UserInfoDPLService.UserAccount.Number && x.MediaType == 0);
                        if (selfaudio == null)
                            P2PInsertSelfAudio(good);
                        else
                        {
                            // An existing own-audio row gets only rate and codec refreshed; loss
                            // and delay keep the values set when the row was inserted.
                            selfaudio.BitStream = good.Up;
                            selfaudio.CodecName = good.CodecName;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(arg.audio_recv_stats))
                    {
                        //显示对方的声音 数据
                        CallStatsModel model = JsonConvert.DeserializeObject<CallStatsModel>(arg.audio_recv_stats);
                        var otheraudio = MemberStates.FirstOrDefault(x => x.Name == model.Number && x.MediaType == 0);
                        if (otheraudio == null)
                            P2PAddOtherAudio(model);
                        else
                            P2PUpdateOtherAudio(otheraudio, model);
                    }

                    //显示自己的视频 数据
                    if (!string.IsNullOrWhiteSpace(arg.video_send_stats))
                    {
                        // video_send_stats is a JSON array, and this path uses only its first
                        // element, so an empty array makes good[0] throw out of this method.
                        var good = JsonConvert.DeserializeObject<List<CallStatsModel>>(arg.video_send_stats);
                        // P2PInsertSelfVideo puts own video at index 1 and does nothing while the
                        // list is empty. Because the audio sections run first, an own-audio row
                        // added in the same event makes that insert possible.
                        var selfvideo = MemberStates.FirstOrDefault(x => x.Name == UserInfoDPLService.UserAccount.Number && x.MediaType == 1);
                        if (selfvideo == null)
                            P2PInsertSelfVideo(good[0]);
                        else
                            P2PUpdateSelfVideo(selfvideo, good[0]);
                    }

                    //显示对方的视频 数据
                    if (!string.IsNullOrWhiteSpace(arg.video_recv_stats))
                    {
                        //对方视频
                        CallStatsModel model = JsonConvert.DeserializeObject<CallStatsModel>(arg.video_recv_stats);
                        // Keyed by the number inside the received stats, although a new row's
                        // nickname comes from the large preview member.
                        var othervedio = MemberStates.FirstOrDefault(x => x.Name == model.Number && x.MediaType == 1);
                        if (othervedio == null)
                        {
                            P2PAddOtherVideo(model);
                        }
                        else
                        {
                            P2PUpdateOtherVideo(othervedio, model);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     p2p更新对方视频状态
        /// </summary>
        /// <param name="other"></param>
        /// <param name="callstats"></param>
        static void P2PUpdateOtherVideo(MemberState other, CallStatsModel callstats)
        {
            // Width and Height arrive as strings and are compared as text with the remembered
            // ints, so "1280" matches 1280. On a change, AdaptiveSize runs only when a previous
            // width exists and the share-screen state is visible, and then the new size is stored.
            // Example: with 1280x720 stored, a 1920x1080 report while visible calls AdaptiveSize
            // and stores 1920 and 1080; the first report, with 0 stored, only stores the size.
            if (callstats.Width != oldP2pWidth.ToString() || callstats.Height != oldP2pHeight.ToString())
            {
                if (oldP2pWidth != 0 && ViewModelLocator.GetInstance().VideoVM.ShareScreenStateVisibility == System.Windows.Visibility.Visible)
                {
                    ViewModelLocator.GetInstance().VideoVM.AdaptiveSize();
                }
                // Convert.ToInt32 turns a null width into 0 and throws FormatException on
                // non-numeric text, before any row field below is written.
                oldP2pWidth = Convert.ToInt32(callstats.Width);
                oldP2pHeight = Convert.ToInt32(callstats.Height);
            }
            // Copies the receive-side fields; in this path Frame mirrors ReceivedFrame.
            other.BitStream = callstats.Down;
            other.Decodingmode = callstats.Decoder;
            other.CodecName = callstats.CodecName;
            other.Resolution = $"{callstats.Width}*{callstats.Height}";
            other.LossPackage = callstats.Lost;
            other.DelayTime = callstats.Rtt;
            other.Frame = callstats.ReceivedFrame;
            other.Net = callstats.Selectedpair;
            other.ReceivedFrame = callstats.ReceivedFrame;
            other.DecodedFrame = callstats.DecodedFrame;
            other.Jitter = callstats.Jitter;
            other.MaxDecodeMs = callstats.MaxDecodeMs;
            other.MaxRenderMs = callstats.MaxRenderMs;
            other.RtcpRtt = callstats.RtcpRtt;
        }

        /// <summary>
        ///     p2p添加对方视频
        /// </summary>
        /// <param name="callstats"></param>
        void P2PAddOtherVideo(CallStatsModel callstats)
        {

            // Appended after any own rows. The nickname is read from the large preview member
            // rather than looked up by number.
            MemberStates.Add(new MemberState
            {
                Name = callstats.Number,
                NickName = ViewModelLocator.GetInstance().VideoVM.MaxPreviewInfo.NickName,
                BitStream = callstats.Down,
                Resolution = $"{callstats.Width}*{callstats.Height}",
                LossPackage = callstats.Lost,
                DelayTime = callstats.Rtt,
                Frame = callstats.ReceivedFrame,
                MediaType = 1,
                Net = callstats.Selectedpair,
                ReceivedFrame = callstats.ReceivedFrame,
                DecodedFrame = callstats.DecodedFrame,
                Jitter = callstats.Jitter,
                MaxDecodeMs = callstats.MaxDecodeMs,
                MaxRenderMs = callstats.MaxRenderMs,
                RtcpRtt = callstats.RtcpRtt,
                CodecName = callstats.CodecName,
                Decodingmode = callstats.Decoder,
            });
        }

        /// <summary>
        ///     p2p更新视频状态
        /// </summary>
        /// <param name="self"></param>
        /// <param name="callstats"></param>
        static void P2PUpdateSelfVideo(MemberState self, CallStatsModel callstats)
        {
            // Copies the sender-side fields from the first own-video stats entry; Frame mirrors
            // SentFrame.
            self.BitStream = callstats.Up;
            self.CodingMethod = callstats.Encoder;
            self.CodecName = callstats.CodecName;
            self.Resolution = $"{callstats.Width}*{callstats.Height}";
            self.LossPackage = callstats.Lost;
            self.DelayTime = callstats.Rtt;
            self.Frame = callstats.SentFrame;
            self.Net = callstats.Selectedpair;
            self.EncodeFrame = callstats.EncodeFrame;
            self.SentFrame = callstats.SentFrame;
            self.SendDelay = callstats.SendDelay;
            self.Encodetime = callstats.Encodetime;
            self.TotalTargetKbps = callstats.TotalTargetKbps;
            self.MediaTargetKbps = callstats.MediaTargetKbps;
        }

        /// <summary>
        ///     p2p插入视频状态
        /// </summary>
        /// <param name="callstats"></param>
        protected void P2PInsertSelfVideo(CallStatsModel callstats)
        {
            // Needs at least one row because it inserts at index 1, right after own audio. With an
            // empty list the stats are dropped, and the next event, which still finds no own-video
            // row, tries again.
            if (MemberStates.Count < 1)
                return;
            MemberStates.Insert(1, new MemberState
            {
                Name = UserInfoDPLService.UserAccount.Number,
                NickName = ViewModelLocator.GetInstance().MainVM.UserName,
                BitStream = callstats.Up,
                CodingMethod = callstats.Encoder,
                CodecName = callstats.CodecName,
                Resolution = $"{callstats.Width}*{callstats.Height}",
                LossPackage = callstats.Lost,
                DelayTime = callstats.Rtt,
                Frame = callstats.SentFrame,
                Net = callstats.Selectedpair,
                MediaType = 1,
                EncodeFrame = callstats.EncodeFrame,
                SentFrame = callstats.SentFrame,
                SendDelay = callstats.SendDelay,
                Encodetime = callstats.Encodetime,
                TotalTargetKbps = callstats.TotalTargetKbps,
                MediaTargetKbps = callstats.MediaTargetKbps
            });
        }

        /// <summary>
        ///     p2p更新对方声音状态
        /// </summary>
        /// <param name="other"></param>
        /// <param name="model"></param>
        static void P2PUpdateOtherAudio(MemberState other, CallStatsModel model)
        {
            // Refreshes the five stats fields that P2PAddOtherAudio sets.
            other.BitStream = model.Down;
            other.CodecName = model.CodecName;
            other.LossPackage = model.Lost;
            other.DelayTime = model.Rtt;
            other.Jitter = model.Jitter;
        }

        /// <summary>
        ///     p2p插入对方声音
        /// </summary>
        /// <param name="model"></param>
        void P2PAddOtherAudio(CallStatsModel model)
        {
            // Any exception while building or adding the row, such as one from a null
            // MaxPreviewInfo, is logged and no row is added, so the next event retries the add.
            try
            {
                MemberStates.Add(new MemberState
                {
                    Name = model.Number,
                    NickName = ViewModelLocator.GetInstance().VideoVM.MaxPreviewInfo.NickName,
                    BitStream = model.Down,
                    CodecName = model.CodecName,
                    LossPackage = model.Lost,
                    MediaType = 0,
                    DelayTime = model.Rtt,
                    Jitter = model.Jitter
                });
            }
            catch (Exception ee)
            {
                LogHelper.LogError(ee);
            }
        }

        /// <summary>
        ///     p2p添加到自己声音
        /// </summary>
        /// <param name="model"></param>
        void P2PInsertSelfAudio(CallStatsModel model)
        {
            // Always at index 0, so own audio heads the point-to-point list.
            MemberStates.Insert(0, new MemberState
            {
                Name = UserInfoDPLService.UserAccount.Number,
                NickName = ViewModelLocator.GetInstance().MainVM.UserName,
                BitStream = model.Up,
                CodecName = model.CodecName,
                MediaType = 0,
                LossPackage = model.Lost,
                DelayTime = model.Rtt
            });
        }



        /// <summary>
        ///     会议网络质量处理
        /// </summary>
        void Conference12358Info(CallStatsEventArg arg)
        {
            // Handles conference events in four sections like the point-to-point path, with three
            // differences. Rows are checked against the view model's member list, own share
            // streams use the "109"-prefixed number, and new rows are placed beside the same
            // member's other row. A single catch around all sections logs only the stack trace, so
            // after a failure the earlier sections of that event stay applied and the later ones
            // are skipped.
            try
            {
                VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
                List<string> numlist = getCurrentNubmber(vm);
                if (!string.IsNullOrWhiteSpace(arg.audio_send_stats))
                {
                    //显示自己的声音 数据

                    var good = JsonConvert.DeserializeObject<CallStatsModel>(arg.audio_send_stats);
                    //自己声音
                    if (good.Number == "109" + UserInfoDPLService.UserAccount.Number)
                    {
                        // Own share audio, reported under the prefixed own number, is kept in its
                        // own row under that name.
                        var selfaudio = MemberStates.FirstOrDefault(x => "109" + UserInfoDPLService.UserAccount.Number == x.Name && x.MediaType == 0);
                        if (selfaudio == null)
                            AddSelfAudio(good);
                        else
                            UpdateSelfAudio(selfaudio, good);
                    }
                    else
                    {
                        // Other numbers in the send stats use the same add and update methods as
                        // own audio, and AddSelfAudio then checks the number against the listed
                        // members.
                        var othervedio = MemberStates.FirstOrDefault(x => good.Number == x.Name && x.MediaType == 0);
                        if (othervedio == null)
                            AddSelfAudio(good);
                        else
                            UpdateSelfAudio(othervedio, good);
                    }
                }
                if (!string.IsNullOrWhiteSpace(arg.audio_recv_stats))
                {
                    //显示对方的声音 数据

                    var model = JsonConvert.DeserializeObject<CallStatsModel>(arg.audio_recv_stats);
                    // A blank number returns from the whole method, not just this section, so the
                    // video stats in the same event are not processed.
                    if (string.IsNullOrWhiteSpace(model.Number)) return;
                    var otheraudio = MemberStates.FirstOrDefault(x => x.Name == model.Number && x.MediaType == 0);
                    // Position of the same member's video row, or -1 when there is none.
                    // InsertOtherAudio puts the new audio row at that position, directly before
                    // the video row. Example: a video row at 3 puts the audio at 3, and the video
                    // row moves to 4.
                    int index = MemberStates.IndexOf(memberStates.FirstOrDefault(x => x.Name == model.Number && x.MediaType == 1));
                    if (otheraudio == null)
                        InsertOtherAudio(index, model);
                    else
                        UpdateOtherAudio(otheraudio, model);
                }

                //显示自己的视频 数据

                if (!string.IsNullOrWhiteSpace(arg.video_send_stats))
                {
                    List<CallStatsModel> good = JsonConvert.DeserializeObject<List<CallStatsModel>>(arg.video_send_stats);
                    // A send entry under the prefixed own number marks a screen share. When one is
                    // present only that entry is used, and camera entries in the same list are
                    // ignored for this event.
                    if (good.Any(x => x.Number == "109" + UserInfoDPLService.UserAccount.Number))
                    {
                        var selfvideo = MemberStates.Where(x => "109" + UserInfoDPLService.UserAccount.Number == x.Name && x.MediaType == 1).ToList();
                        if (selfvideo.Count == 0)
                            AddSelfShareVideo(good.FirstOrDefault(x => x.Number == "109" + UserInfoDPLService.UserAccount.Number));
                        else
                            UpdateSelfShareVideo(good.FirstOrDefault(x => x.Number == "109" + UserInfoDPLService.UserAccount.Number));
                    }
                    else
                    {
                        // Otherwise the entries are handled as camera streams under the bare own
                        // number. With no matching row they are added; otherwise UpdateSelfVideo
                        // reconciles the row count with the entry count.
                        var selfvideo = MemberStates.Where(x => UserInfoDPLService.UserAccount.Number == x.Name && x.MediaType == 1).ToList();
                        if (selfvideo.Count == 0)
                            AddSelfVideo(good);
                        else
                            UpdateSelfVideo(good);
                    }
                }

                //显示对方的视频 数据

                if (!string.IsNullOrWhiteSpace(arg.video_recv_stats))
                {
                    //对方视频
                    CallStatsModel model = JsonConvert.DeserializeObject<CallStatsModel>(arg.video_recv_stats);
                    string number = model.Number;
                    // Unless IsSrsServer is set, a "109" prefix is stripped from the video row
                    // name, matching how InsertOtherVideo stores it. Example: number "109123" with
                    // IsSrsServer unset looks for video row "123".
                    string videoName = vm.IsSrsServer || !number.StartsWith("109") ? number : number.Substring(3);
                    var othervedio = MemberStates.FirstOrDefault(x => x.Name == videoName && x.MediaType == 1);
                    // The audio row keeps the unstripped number, so this index is found with
                    // number, not videoName; -1 means there is no audio row.
                    int index = MemberStates.IndexOf(MemberStates.FirstOrDefault(x => x.Name == number && x.MediaType == 0));
                    if (othervedio == null)
                    {
                        InsertOtherVideo(index, model);
                    }
                    else
                    {
                        UpdateOtherVideo(othervedio, model);
                    }
                }
            }
            catch (Exception ee)
            {
                LogHelper.LogError(ee.StackTrace);
            }
        }

        /// <summary>
        ///     更新对方视频
        ///     服务器就一个模式
        /// </summary>
        static void UpdateOtherVideo(MemberState othervedio, CallStatsModel model)
        {
            // Resize tracking applies only to "109"-prefixed numbers and uses the share fields. It
            // follows the same rule as P2PUpdateOtherVideo: AdaptiveSize runs only when a previous
            // width exists and the share-screen state is visible.
            if (model.Number.StartsWith("109") && (model.Width != oldShareWidth.ToString() || model.Height != oldShareHeight.ToString()))
            {
                if (oldShareWidth != 0 && ViewModelLocator.GetInstance().VideoVM.ShareScreenStateVisibility == System.Windows.Visibility.Visible)
                {
                    ViewModelLocator.GetInstance().VideoVM.AdaptiveSize();
                }
                oldShareWidth = Convert.ToInt32(model.Width);
                oldShareHeight = Convert.ToInt32(model.Height);
            }
            othervedio.BitStream = model.Down;
            othervedio.Decodingmode = model.Decoder;
            othervedio.LossPackage = model.Lost;
            othervedio.Resolution = $"{model.Width}*{model.Height}";
            othervedio.CodecName = model.CodecName;
            // Here Frame mirrors DecodedFrame, whereas the point-to-point path uses ReceivedFrame.
            othervedio.Frame = model.DecodedFrame;
            othervedio.DelayTime = model.Rtt;
            othervedio.DecodedFrame = model.DecodedFrame;
            othervedio.ReceivedFrame = model.ReceivedFrame;
            othervedio.Jitter = model.Jitter;
            othervedio.MaxDecodeMs = model.MaxDecodeMs;
            othervedio.MaxRenderMs = model.MaxRenderMs;
            othervedio.RtcpRtt = model.RtcpRtt;
        }

        /// <summary>
        ///     插入对方视频
        /// </summary>
        /// <param name="model"></param>
        void InsertOtherVideo(int index, CallStatsModel model)
        {
            // Adds nothing until the number appears in MemberShowInfo, so stats for members not
            // yet listed are dropped and tried again on the next event.
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (!vm.MemberShowInfo.Any(x => x.Number.Equals(model.Number)))
                return;
            string name = vm.MemberShowInfo.FirstOrDefault(x => x.Number == model.Number)?.NickName;

            string number = string.Empty;
            // Unless IsSrsServer is set, the "109" prefix is stripped from the stored Name. Later
            // lookups strip it the same way to find this row.
            if (ViewModelLocator.GetInstance().VideoVM.IsSrsServer)
            {
                number = model.Number;
            }
            else
            {
                number = model.Number.StartsWith("109") ? model.Number.Substring(3) : model.Number;
            }
            // Falls back to the raw number when the listed member has no nickname.
            if (string.IsNullOrEmpty(name))
            {
                name = model.Number;
            }

            // The first lookup cannot be null because of the Any check above. The second tries the
            // number with its first three characters removed, and if either listed entry is a
            // screen share, SubName strips the localized share label from the nickname. A number
            // shorter than three characters makes Substring throw, which the caller's catch logs.
            if (vm.MemberShowInfo.FirstOrDefault(x => x.Number == model.Number).IsScreen
                || vm.MemberShowInfo.FirstOrDefault(x => x.Number == model.Number.Substring(3)) != null && vm.MemberShowInfo.FirstOrDefault(x => x.Number == model.Number.Substring(3)).IsScreen)
            {
                name = SubName(name);
            }

            // Inserts directly after the member's audio row; an index of 0 or -1 appends instead,
            // so an audio row at index 0 still has its video row added at the end.
            if (index > 0)
            {
                MemberStates.Insert(index + 1, new MemberState
                {
                    Name = number,
                    NickName = name,
                    BitStream = model.Down,
                    LossPackage = model.Lost,
                    Decodingmode = model.Decoder,
                    Frame = model.DecodedFrame,
                    Resolution = $"{model.Width}*{model.Height}",
                    CodecName = model.CodecName,
                    MediaType = 1,
                    DelayTime = model.Rtt,
                    Net = model.Selectedpair,
                    DecodedFrame = model.DecodedFrame,
                    ReceivedFrame = model.ReceivedFrame,
                    Jitter = model.Jitter,
                    MaxDecodeMs = model.MaxDecodeMs,
                    MaxRenderMs = model.MaxRenderMs,
                    RtcpRtt = model.RtcpRtt
                });
            }
            else
            {
                MemberStates.Add(new MemberState
                {
                    Name = number,
                    NickName = name,
                    BitStream = model.Down,
                    LossPackage = model.Lost,
                    Decodingmode = model.Decoder,
                    Frame = model.DecodedFrame,
                    Resolution = $"{model.Width}*{model.Height}",
                    CodecName = model.CodecName,
                    MediaType = 1,
                    DelayTime = model.Rtt,
                    Net = model.Selectedpair,
                    DecodedFrame = model.DecodedFrame,
                    ReceivedFrame = model.ReceivedFrame,
                    Jitter = model.Jitter,
                    MaxDecodeMs = model.MaxDecodeMs,
                    MaxRenderMs = model.MaxRenderMs,
                    RtcpRtt = model.RtcpRtt
                });
            }
        }

        /// <summary>
        ///     更新自己视频
        /// </summary>
        /// <param name="models"></param>
        void UpdateSelfVideo(List<CallStatsModel> models)
        {
            // Pairs the existing own-video rows, in list order, with the stats entries by
            // position. With at least as many rows as entries, it updates the first models.Count
            // rows and removes the rest. Otherwise it updates every row and inserts one new row
            // for each extra entry. Example: three rows and two entries update rows 0 and 1 and
            // remove row 2.
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            // Returns without change when the first entry's number is not among the listed
            // members.
            if (!vm.MemberShowInfo.Any(x => x.Number == models[0].Number))
                return;
            string name = vm.MemberShowInfo.FirstOrDefault(x => x.Number == models[0].Number).NickName;

            if (string.IsNullOrEmpty(name))
            {
                name = models[0].Number;
            }

            // ToList copies the matches, so removing rows from MemberStates inside the loop below
            // does not disturb the iteration.
            List<MemberState> tempMembers = MemberStates.Where(x => x.Name.Equals(models[0].Number) && x.MediaType == 1).ToList();
            //更新
            if (tempMembers.Count >= models.Count)
            {
                for (int i = 0; i < tempMembers.Count; i++)
                {
                    if (i >= models.Count)
                    {
                        LogHelper.LogInfo("tempmembers.Count：" + tempMembers.Count + " " + i + " " + tempMembers[i].BitStream);
                        LogHelper.LogInfo("models.Count：" + models.Count + " " + i);
                        //当少于等于0的时候 就应该去除的！！！
                        MemberStates.Remove(tempMembers[i]);

                    }
                    else
                    {
                        tempMembers[i].BitStream = models[i].Up;
                        tempMembers[i].LossPackage = models[i].Lost;
                        tempMembers[i].DelayTime = models[i].Rtt;
                        tempMembers[i].Frame = models[i].SentFrame;
                        tempMembers[i].CodingMethod = models[i].Encoder;
                        tempMembers[i].CodecName = models[i].CodecName;
                        tempMembers[i].Resolution = $"{models[i].Width}*{models[i].Height}";
                        tempMembers[i].SentFrame = models[i].SentFrame;
                        tempMembers[i].EncodeFrame = models[i].EncodeFrame;
                        tempMembers[i].SendDelay = models[i].SendDelay;
                        tempMembers[i].Encodetime = models[i].Encodetime;
                        tempMembers[i].TotalTargetKbps = models[i].TotalTargetKbps;
                        tempMembers[i].MediaTargetKbps = models[i].MediaTargetKbps;

                    }
                }
            }
            //添加
            else
            {
                for (int i = 0; i < models.Count; i++)
                {
                    if (i < tempMembers.Count)
                    {
                        tempMembers[i].BitStream = models[i].Up;
                        tempMembers[i].LossPackage = models[i].Lost;
                        tempMembers[i].DelayTime = models[i].Rtt;
                        tempMembers[i].Frame = models[i].SentFrame;
                        tempMembers[i].CodingMethod = models[i].Encoder;
                        tempMembers[i].CodecName = models[i].CodecName;
                        tempMembers[i].Resolution = $"{models[i].Width}*{models[i].Height}";
                        tempMembers[i].SentFrame = models[i].SentFrame;
                        tempMembers[i].EncodeFrame = models[i].EncodeFrame;
                        tempMembers[i].SendDelay = models[i].SendDelay;
                        tempMembers[i].Encodetime = models[i].Encodetime;
                        tempMembers[i].TotalTargetKbps = models[i].TotalTargetKbps;
                        tempMembers[i].MediaTargetKbps = models[i].MediaTargetKbps;
                        continue;
                    }
                    // New rows go in at the current position of the last matching row, landing
                    // just before it and pushing it down, and Index records that position. This
                    // relies on at least one matching row existing. Example: one row at 0 and
                    // three entries: entry 1 goes to 0 and the row moves to 1, then entry 2 goes
                    // to 1 and the row moves to 2.
                    int index = MemberStates.IndexOf(tempMembers[tempMembers.Count - 1]);
                    MemberStates.Insert(index, new MemberState
                    {
                        Name = models[i].Number,
                        NickName = name,
                        BitStream = models[i].Up,
                        LossPackage = models[i].Lost,
                        CodingMethod = models[i].Encoder,
                        CodecName = models[i].CodecName,
                        Frame = models[i].SentFrame,
                        Resolution = $"{models[i].Width}*{models[i].Height}",
                        MediaType = 1,
                        DelayTime = models[i].Rtt,
                        Net = models[i].Selectedpair,
                        SentFrame = models[i].SentFrame,
                        EncodeFrame = models[i].EncodeFrame,
                        SendDelay = models[i].SendDelay,
                        Encodetime = models[i].Encodetime,
                        TotalTargetKbps = models[i].TotalTargetKbps,
                        MediaTargetKbps = models[i].MediaTargetKbps,
                        Index = index
                    });
                }
            }
        }

        /// <summary>
        ///     添加自己视频
        /// </summary>
        /// <param name="models"></param>
        void AddSelfVideo(List<CallStatsModel> models)
        {
            // Same member-list check and nickname fallback as UpdateSelfVideo.
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (!vm.MemberShowInfo.Any(x => x.Number == models[0].Number))
                return;
            string name = vm.MemberShowInfo.FirstOrDefault(x => x.Number == models[0].Number).NickName;

            if (string.IsNullOrEmpty(name))
            {
                name = models[0].Number;
            }

            // Each entry is inserted at index 0, so the final order is reversed, while Index keeps
            // the entry's position in the stats. Example: entries A and B end up at the top as B
            // (Index 1), then A (Index 0).
            for (int i = 1; i < models.Count + 1; i++)
            {
                MemberStates.Insert(0, new MemberState
                {
                    Name = models[i - 1].Number,
                    NickName = name,
                    BitStream = models[i - 1].Up,
                    LossPackage = models[i - 1].Lost,
                    CodingMethod = models[i - 1].Encoder,
                    CodecName = models[i - 1].CodecName,
                    Frame = models[i - 1].SentFrame,
                    Resolution = $"{models[i - 1].Width}*{models[i - 1].Height}",
                    MediaType = 1,
                    DelayTime = models[i - 1].Rtt,
                    Net = models[i - 1].Selectedpair,
                    SentFrame = models[i - 1].SentFrame,
                    EncodeFrame = models[i - 1].EncodeFrame,
                    SendDelay = models[i - 1].SendDelay,
                    Encodetime = models[i - 1].Encodetime,
                    TotalTargetKbps = models[i - 1].TotalTargetKbps,
                    MediaTargetKbps = models[i - 1].MediaTargetKbps,
                    Index = i - 1
                });
            }
        }

        /// <summary>
        ///     添加自己的SHARE视频
        /// </summary>
        /// <param name="model"></param>
        void AddSelfShareVideo(CallStatsModel model)
        {
            // The share row goes to the top under the account's user name, with no member-list
            // check.
            MemberStates.Insert(0, new MemberState
            {
                Name = model.Number,
                NickName = UserInfoDPLService.UserAccount.UserName,
                BitStream = model.Up,
                LossPackage = model.Lost,
                CodingMethod = model.Encoder,
                CodecName = model.CodecName,
                Frame = model.SentFrame,
                Resolution = $"{model.Width}*{model.Height}",
                MediaType = 1,
                DelayTime = model.Rtt,
                Net = model.Selectedpair,
                SentFrame = model.SentFrame,
                EncodeFrame = model.EncodeFrame,
                SendDelay = model.SendDelay,
                Encodetime = model.Encodetime,
                TotalTargetKbps = model.TotalTargetKbps,
                MediaTargetKbps = model.MediaTargetKbps
            });
        }

      

        /// <summary>
        ///     更新自己的SHARE视频
        /// </summary>
        /// <param name="model"></param>
        void UpdateSelfShareVideo(CallStatsModel model)
        {
            // Looks the row up by the prefixed number and ignores the stats if no such row exists.
            // Resolution is set only when the row is created.
            MemberState otheraudio = MemberStates.FirstOrDefault(x => x.Name.Equals(model.Number) && x.MediaType == 1);
            if (otheraudio != null)
            {
                otheraudio.BitStream = model.Up;
                otheraudio.LossPackage = model.Lost;
                otheraudio.CodingMethod = model.Encoder;
                otheraudio.CodecName = model.CodecName;
                otheraudio.DelayTime = model.Rtt;
                otheraudio.Frame = model.SentFrame;
                otheraudio.SentFrame = model.SentFrame;
                otheraudio.EncodeFrame = model.EncodeFrame;
                otheraudio.SendDelay = model.SendDelay;
                otheraudio.Encodetime = model.Encodetime;
                otheraudio.TotalTargetKbps = model.TotalTargetKbps;
                otheraudio.MediaTargetKbps = model.MediaTargetKbps;
            }
        }

        /// <summary>
        ///     更新对方声音
        /// </summary>
        /// <param name="otheraudio"></param>
        /// <param name="model"></param>
        static void UpdateOtherAudio(MemberState otheraudio, CallStatsModel model)
        {
            // Same field set as P2PUpdateOtherAudio.
            otheraudio.BitStream = model.Down;
            otheraudio.CodecName = model.CodecName;
            otheraudio.LossPackage = model.Lost;
            otheraudio.DelayTime = model.Rtt;
            otheraudio.Jitter = model.Jitter;
        }

        /// <summary>
        ///     插入对方声音
        /// </summary>
        /// <param name="model"></param>
        void InsertOtherAudio(int index, CallStatsModel model)
        {

            // Same member-list check, nickname fallback and screen-share label removal as
            // InsertOtherVideo.
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            if (!vm.MemberShowInfo.Any(x => x.Number.Equals(model.Number)))
                return;
            string name = vm.MemberShowInfo.FirstOrDefault(x => x.Number == model.Number)?.NickName;

            if (string.IsNullOrEmpty(name))
            {
                name = model.Number;
            }

            if (vm.MemberShowInfo.FirstOrDefault(x => x.Number == model.Number).IsScreen
                || vm.MemberShowInfo.FirstOrDefault(x => x.Number == model.Number.Substring(3)) != null && vm.MemberShowInfo.FirstOrDefault(x => x.Number == model.Number.Substring(3)).IsScreen)
            {
                name = SubName(name);
            }
            // Inserted at the video row's position so that audio comes before video; an index of 0
            // or -1 appends instead.
            if (index > 0)
            {
                MemberStates.Insert(index, new MemberState
                {
                    Name = model.Number,
                    NickName = name,
                    BitStream = model.Down,
                    LossPackage = model.Lost,
                    Decodingmode = string.Empty,
                    CodingMethod = string.Empty,
                    CodecName = model.CodecName,
                    MediaType = 0,
                    DelayTime = model.Rtt,
                    Jitter = model.Jitter
                });
            }
            else
            {
                MemberStates.Add(new MemberState
                {
                    Name = model.Number,
                    NickName = name,
                    BitStream = model.Down,
                    LossPackage = model.Lost,
                    Decodingmode = string.Empty,
                    CodecName = model.CodecName,
                    MediaType = 0,
                    DelayTime = model.Rtt,
                    Jitter = model.Jitter
                });
            }
        }

        /// <summary>
        ///     更新自己的声音
        /// </summary>
        /// <param name="selfaudio"></param>
        /// <param name="model"></param>
        static void UpdateSelfAudio(MemberState selfaudio, CallStatsModel model)
        {
            // Refreshes rate, codec, loss and delay; Jitter keeps the value set when the row was
            // added.
            selfaudio.BitStream = model.Up;
            selfaudio.CodecName = model.CodecName;
            selfaudio.LossPackage = model.Lost;
            selfaudio.DelayTime = model.Rtt;
        }

        /// <summary>
        ///     添加自己的声音
        /// </summary>
        /// <param name="model"></param>
        void AddSelfAudio(CallStatsModel model)
        {
            // The prefixed own number takes the account user name without a member-list check. Any
            // other number must be listed in MemberShowInfo, or nothing is added. Every row made
            // here goes to index 0.
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
            string name;
            if (model.Number == "109" + UserInfoDPLService.UserAccount.Number)
            {
                name = UserInfoDPLService.UserAccount.UserName;
            }
            else
            {
                if (!vm.MemberShowInfo.Any(x => x.Number == model.Number))
                    return;
                name = vm.MemberShowInfo.FirstOrDefault(x => x.Number == model.Number).NickName;

                if (string.IsNullOrEmpty(name))
                {
                    name = model.Number;
                }
            }

            MemberStates.Insert(0, new MemberState
            {
                Name = model.Number,
                NickName = name,
                BitStream = model.Up,
                LossPackage = model.Lost,
                Decodingmode = string.Empty,
                CodingMethod = string.Empty,
                CodecName = model.CodecName,
                MediaType = 0,
                DelayTime = model.Rtt,
                Jitter = model.Jitter
            });
        }

        /// <summary>
        ///     清空自己在控件网络质量
        /// </summary>
        public void Clear()
        {
            // Empties the rows and selfResolution but keeps the same collection instance, so
            // references obtained from GetMemberStates stay valid.
            lock (obj)
            {
                if (MemberStates != null)
                {
                    MemberStates.Clear();
                }
                selfResolution.Clear();
            }

        }

        /// <summary>
        ///     获取网络质量数据集合
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MemberState> GetMemberStates()
        {
            // Returns the live collection, not a snapshot, so callers see every later add, update
            // and removal.
            return MemberStates;
        }

        /// <summary>
        ///     根据账号移除网络质量数据
        /// </summary>
        /// <param name="number"></param>
        public void RemoveByNum(string number)
        {
            lock (obj)
            {
                // Walks backward so that RemoveAt does not shift an unvisited row into the current
                // index. Every row with that exact Name is removed, audio and video alike.
                // Example: rows "5", "7", "5" end as just "7". Video rows stored with a stripped
                // "109" prefix match only the stripped number.
                for (int i = MemberStates.Count - 1; i >= 0; i--)
                {
                    if (MemberStates[i].Name == number)
                    {
                        MemberStates.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the localized screen-share label from a nickname. The resource key depends on
        /// whether Language is exactly "zh-cn"; Replace removes every occurrence, and a name
        /// without the label comes back unchanged.
        /// </summary>
        private string SubName(string name)
        {
            if (SoftwareInfoModel.Instance.Language == "zh-cn")
            {
                name = name.Replace(ResourceHelper.LoadLanFromKey("VideoView_ScreenShare"), "");

            }
            else
            {
                name = name.Replace(ResourceHelper.LoadLanFromKey("VideoView_ScreenShare1"), "");
            }
            return name;
        }
    }
}
