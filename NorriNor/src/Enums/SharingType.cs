/*
 * The kind of content being shared; None, the zero default, means nothing is shared.
 */
namespace NorriNor.Enums;

public enum SharingType
{
    None,
    ScreenSharing,       // 屏幕共享
    WhiteboardSharing,  // 白板共享
}
