/*
 * Takes one raw video frame per call. When the frame size changes, it rebuilds the FrameModel's
 * bitmap and staging buffer through VideoManagerServiceDrawFrameBGRA32.InitFrame; it then copies
 * the pixels into that buffer and queues the bitmap update on the UI dispatcher. It returns true
 * only when an update was queued, and IsStopDrawing makes every call return false at once.
 */
using System;
using MToolkit.Log;
using NorriNor.Helpers;
using NorriNor.Models;
using System.Windows;
using NorriNor.Models.VideoManager;

namespace NorriNor.Services
{
    public static class VideoDrawService
    {
        public static bool IsStopDrawing { get; set; }

        /// <summary>
        /// drawFrameLock is a value copy: passing true makes the call return false without copying,
        /// and the values written inside the queued lambda are never seen by the caller.
        /// </summary>
        public static bool DrawFrame(IntPtr src, int width, int height, int size,FrameModel parameter,bool drawFrameLock, Action funInit, Action funDraw)
        {
            try
            {
                //停止绘制
                if(IsStopDrawing)
                {
                    return false;
                }
                if(Application.Current != null)
                {
                    parameter._currentSize = new Size(width, height);
                    
                    if (!parameter._currentSize.Equals(parameter._lastSize))
                    {
                        Console.WriteLine("进入初始化");
                        parameter._lastSize = parameter._currentSize;
                        // A change such as 1280x720 to 640x360 frees the old staging buffer and
                        // allocates size bytes. funInit then runs on the calling thread, and
                        // Dispatcher.Invoke blocks until the UI thread has run.
                        VideoManagerServiceDrawFrameBGRA32.InitFrame(width,height,size,parameter);

                        funInit?.Invoke();

                        Application.Current.Dispatcher.Invoke(()=> 
                        {
                            Console.WriteLine("初始化");
                        });
                    }
                    if (!drawFrameLock)
                    {
                        // The size test always matches, because _currentSize was just set from
                        // width and height; the copy therefore depends on both pointers being
                        // non-zero.
                        if ((parameter._currentSize.Width == width) && (parameter._currentSize.Height == height) && (src != IntPtr.Zero) &&
                         (parameter._tempImageMemory != IntPtr.Zero))
                        {
                            // Copies size bytes, so size must not exceed the buffer allocated at
                            // the last size change; a change in size without a change in
                            // dimensions does not reallocate.
                            User32Helper.CopyMemory(parameter._tempImageMemory, src, size);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                    
                    if (Application.Current != null)
                    {
                        if (!drawFrameLock)
                        {
                            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                            {
                                drawFrameLock = true;
                                VideoManagerServiceDrawFrameBGRA32.DrawFrame(parameter._tempImageMemory, width, height,size,parameter);

                                funDraw?.Invoke();
                                drawFrameLock = false;
                            }));
                        }
                    }
                    return true;
                }
                return false;
            }
            catch(Exception e)
            {
                LogHelper.LogError(e);
            }
            return false;
        }


        
    }
}
