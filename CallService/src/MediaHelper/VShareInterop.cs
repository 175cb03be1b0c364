/*
 * Binds three cdecl exports of v_screen_share.dll: setup with a callback that receives a JSON
 * pointer, teardown, and sending a JSON string.
 */
using System;
using System.Runtime.InteropServices;

namespace CallService.MediaHelper
{
    internal static class VShareInterop
    {
        // 定义函数指针类型 (__cdecl)
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void MessageCallback(IntPtr jsonPtr);

        /// <summary>
        /// While native code may still invoke the callback, managed code must keep a reference to
        /// the delegate so the garbage collector cannot reclaim it.
        /// </summary>
        [DllImport("v_screen_share.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void VShare_Init(MessageCallback callback);

        [DllImport("v_screen_share.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void VShare_Uninit();

        /// <summary>
        /// LPStr marshals the string as ANSI, even though the import declares CharSet.Unicode.
        /// </summary>
        [DllImport("v_screen_share.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal static extern int VShare_SendInfo([MarshalAs(UnmanagedType.LPStr)] string json);
    }
}
