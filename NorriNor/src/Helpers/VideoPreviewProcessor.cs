using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using MToolkit.Log;
using NorriNor.Models.Conference;
using XmppService.EventArgs;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Hands each video frame (VideoPreviewARGBEventArg, an unmanaged ARGB buffer that the receiver
    /// owns) to the tiles subscribed to its number, draws it on the UI thread and frees the buffer.
    /// </summary>
    public static class VideoPreviewProcessor
    {
        private static readonly object s_lock = new object();
        private static readonly List<MemberInfoModel> s_members = new List<MemberInfoModel>();

        internal static void Subscribe(MemberInfoModel member)
        {
            lock (s_lock)
            {
                if (!s_members.Contains(member))
                    s_members.Add(member);
            }
        }

        internal static void Unsubscribe(MemberInfoModel member)
        {
            lock (s_lock)
            {
                s_members.Remove(member);
            }
        }

        /// <summary>
        /// 绘制一帧：交给订阅该号码的成员，绘制后释放帧缓冲区
        /// </summary>
        public static void ProcessFrame(VideoPreviewARGBEventArg frame)
        {
            List<MemberInfoModel> members;
            lock (s_lock)
            {
                members = s_members.Where(m => m.Number == frame.Number).ToList();
            }
            try
            {
                if (members.Count > 0 && Application.Current != null)
                {
                    // Invoke holds the sender until the frame is drawn, so frames never overlap.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        foreach (var member in members)
                        {
                            member.DrawFrame(frame);
                        }
                    });
                }
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
            }
            finally
            {
                Marshal.FreeHGlobal(frame.Data_argb);
            }
        }

        /// <summary>
        /// 停止当前画面：各成员下一帧重新建立画面
        /// </summary>
        public static void StopAllProcessing()
        {
            lock (s_lock)
            {
                foreach (var member in s_members)
                {
                    member.ResetFrame();
                }
            }
        }
    }
}
