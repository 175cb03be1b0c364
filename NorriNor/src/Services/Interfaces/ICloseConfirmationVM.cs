/*
 * Defines a three-way dialog result and a view model contract that can require confirmation before
 * closing, request that confirmation and report the outcome through two events.
 */
using System;

namespace NorriNor.Services.Interfaces
{
    // 对话框返回结果枚举
    public enum DialogResult
    {
        Confirm, // 用户点击确认
        Cancel, // 用户点击取消
        Unknown, // 对话框意外关闭
    }
    public interface ICloseConfirmationVM
    {
        // 是否需要关闭确认（由特定页面控制）
        bool RequireCloseConfirmation { get; set; }

        // 请求关闭确认（触发对话框）
        void RequestCloseConfirmation();

        // 用户确认关闭
        event Action CloseConfirmed;

        // 用户取消关闭
        event Action CloseCanceled;

    }
}
