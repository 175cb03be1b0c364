/*
 * Display callbacks: InitFrame prepares for a frame size, and DrawFrame receives each frame's data
 * through a pointer.
 */
using System;
using NorriNor.Models.VideoManager;

namespace NorriNor.Services;

/// <summary>
/// 视频管理 设置回调到外部显示
/// </summary>
public interface IVideoManagerServiceDrawFrame
{
    bool InitFrame(int width, int height, int size, FrameModel model);

    void DrawFrame(IntPtr src, int width, int height, int size, FrameModel model );

}
