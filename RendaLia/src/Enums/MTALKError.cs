using MToolKit.MVVM.Framework;

namespace RendaLia.Enums
{

    /// <summary>
    /// 通用错误
    /// </summary>
    public enum MTALKError
    {
        /// <summary>
        /// 执行成功。
        /// </summary>
        MTALKERR_SUCCESS,

        /// <summary>
        /// SDK 没有被初始化。
        /// </summary>
        MTALKERR_UNINITIALIZE,

        /// <summary>
        /// 无效参数。
        /// </summary>
        MTALKERR_INVALID_PARAMETER,

        /// <summary>
        /// 无效状态。
        /// </summary>
        MTALKERR_INVALID_STATUS,

        /// <summary>
        /// 无效号码。
        /// </summary>
        MTALKERR_INVALID_NUMBER,

        /// <summary>
        /// 执行失败。
        /// </summary>
        MTALKERR_FAILED,

        /// <summary>
        /// 分配内存失败。
        /// </summary>
        MTALKERR_MEMORY_FAILED,

        /// <summary>
        /// 媒体处理失败。
        /// </summary>
        MTALKERR_MEDIA_FAILED,

        /// <summary>
        /// 操作或参数不支持。
        /// </summary>
        MTALKERR_NOT_SUPPORT,

        /// <summary>
        /// 未知错误。
        /// </summary>
        MTALKERR_UNKNOWN
    }
}
