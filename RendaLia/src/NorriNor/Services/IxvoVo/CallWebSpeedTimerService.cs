/*
 * Polls call statistics on a one-second timer and turns raw video/audio statistic strings into
 * speed events. UpdateLocalInfo splits a video statistics text into send and receive parts and
 * passes each to SendStatus. SendStatus extracts the UP and DOWN rates and a participant number,
 * then publishes a Base_CallWebSpeedEventArg through EventAggregator.
 */
using MToolKit.MVVM.Framework;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using RendaLia.EventHandlers;
using RendaLia.Services;

namespace NorriNor.Services.IxvoVo
{
    public static class CallWebSpeedTimerService
    {
        /// <summary>
        /// The timer is created on the first start and reused afterwards. _isRuuning keeps Start
        /// and Stop from being repeated.
        /// </summary>
        private static System.Timers.Timer _getStatistsTimer = null;
        private static bool _isRuuning = false;

        public static void StartStatistsTimer()
        {
            if (_getStatistsTimer == null)
            {
                _getStatistsTimer = new System.Timers.Timer();
                // Elapsed runs on a thread-pool thread every 1000 ms, not on the UI thread.
                _getStatistsTimer.Elapsed += (s, e) =>
                {
                    GetStatistcs();
                };
                _getStatistsTimer.Interval = 1000;
                _getStatistsTimer.Enabled = true;
            }
            if (!_isRuuning)
            {
                _getStatistsTimer.Start();
                _isRuuning = true;
            }
        }

        public static void StopStatistsTimer()
        {
            if (_isRuuning)
            {
                _getStatistsTimer.Stop();
                _isRuuning = false;
            }
        }

        private static void GetStatistcs()
        {
            int n = 2048;
            IntPtr pAudio = IntPtr.Zero;
            IntPtr pVideo = IntPtr.Zero;

            byte[] Mybuff = Enumerable.Repeat((byte)0, n).ToArray();

            pAudio = Marshal.AllocHGlobal(n);
            Marshal.Copy(Mybuff, 0, pAudio, Mybuff.Length);

            pVideo = Marshal.AllocHGlobal(n);
            Marshal.Copy(Mybuff, 0, pVideo, Mybuff.Length);

            Marshal.FreeHGlobal(pAudio);
            Marshal.FreeHGlobal(pVideo);
        }

        public static void UpdateLocalInfo(String audioStat, String videoStat, String num, String sid)
        {
            String strAudioStat = audioStat;
            String strVideoStat = videoStat;

            // Outside a conference, the text before "RecvCodec" (less one separator character) is
            // reported under the local number. The rest, prefixed with the slice from "DOWN" to 20
            // characters past "SendCodec", is reported under num.
            if (RendaLia.RendaLiaDAL.m_is_confere == false && videoStat != "null")
            {
                int nSecondStrVideoIndex = strVideoStat.IndexOf("RecvCodec");

                String sSendStrVideoStat = strVideoStat.Substring(0, nSecondStrVideoIndex - 1);

                SendStatus(RendaLia.RendaLiaDAL.m_number, strAudioStat, sSendStrVideoStat, sid);

                String sRecvStrVideoStat = strVideoStat.Substring(nSecondStrVideoIndex);

                int nSendCodecIndex = strVideoStat.IndexOf("DOWN");
                int nRecvCodecIndex = strVideoStat.IndexOf("SendCodec");

                String sCodec = videoStat.Substring(nSendCodecIndex, nRecvCodecIndex - nSendCodecIndex + 20);

                String sTotalInfo = sCodec + " " + sRecvStrVideoStat;

                SendStatus(num, strAudioStat, sTotalInfo, sid);
            }
            else
            {
                // Otherwise the text is split at its last "UP" and both halves go to num. If "UP"
                // is not found past the start, the text is sent whole.
                int nSecondStrVideoIndex = strVideoStat.LastIndexOf("UP");

                if (nSecondStrVideoIndex > 0)
                {
                    String sSendStrVideoStat = strVideoStat.Substring(0, nSecondStrVideoIndex - 1);

                    SendStatus(num, strAudioStat, sSendStrVideoStat, sid);

                    String sRecvStrVideoStat = strVideoStat.Substring(nSecondStrVideoIndex);

                    SendStatus(num, strAudioStat, sRecvStrVideoStat, sid);
                }
                else
                {
                    SendStatus(num, strAudioStat, videoStat, sid);
                }
            }
        }

        static void SendStatus(String num, String strAudioStat, String strVideoStat, String sid)
        {
            String strNum = "";
            int tIndex = 0;

            // Each rate is the text between "UP:" or "DOWN:" and "KB/S", with the unit added back.
            String sStrSendRation = SubStringService.SubString(strVideoStat, "UP:", "KB/S", out tIndex) + "KB/S";
            String sStrRecvRation = SubStringService.SubString(strVideoStat, "DOWN:", "KB/S", out tIndex) + "KB/S";

            // With no number given, it is taken from the text after "Source:". If no number is
            // found, nothing is published.
            if (num == "")
            {
                strNum = SubStringService.SubStringToEnd(strVideoStat, "Source:", out tIndex);
            }
            else
            {
                strNum = num;
            }

            if (strNum != "")
            {
                EventAggregator<Base_CallWebSpeedEventArg>.Instance.Publish(null, new Base_CallWebSpeedEventArg() { UpSpeed = sStrSendRation, DownSpeed = sStrRecvRation, Info = strVideoStat + "&" + strAudioStat, Number = strNum, SessionId = sid });
            }
        }
    }
}
