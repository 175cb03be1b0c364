/*
 * The values are fixed explicitly at 0, 1 and 2, so reordering the members keeps their numbers.
 */
namespace RendaLia.Enums
{
    /// <summary>
    /// 投屏设备类型
    /// </summary>
    public enum SCREEN_SOURCE_TYPE
    {
        SCREEN_SOURCE_TVX = 0,
        SCREEN_SOURCE_PHONE = 1,
        SCREEN_SOURCE_IOS = 2
    };
}
