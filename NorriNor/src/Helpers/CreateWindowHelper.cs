/*
 * Hands out one shared VideoView: CreateVideoView builds it on first use under a double-checked
 * lock and returns it until CloseVideoView closes it and clears the field, so the next call builds
 * a fresh window.
 */
using System;
using NorriNor.Views;

namespace NorriNor.Helpers
{
    public static class CreateWindowHelper
    {
        //创建人需求，关闭打开的视频消息
        private static VideoView videoView;

        private static Object lockObject = new object();

        public static VideoView CreateVideoView()
        {
            if (videoView == null)
            {
                lock (lockObject)
                {
                    if (videoView == null)
                    {
                        videoView = new VideoView();
                        return videoView;
                    }
                }
            }
            return videoView;
        }

        public static void CloseVideoView()
        {
            // Needs an open view: with the field null, as before the first CreateVideoView or
            // after an earlier close, this throws NullReferenceException.
            videoView.Close();
            videoView = null;
        }

    }
}
