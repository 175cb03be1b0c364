/*
 * App source codes numbered 0–6 with explicit values, declared out of numeric order. Integer casts
 * therefore depend on the numbers, not on position.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum APP_SOURCE_TYPE
    {
        APP_SOURCE_IOS = 5,
        APP_SOURCE_PC = 0,
        APP_SOURCE_PHONE = 3,
        APP_SOURCE_TV = 1,
        APP_SOURCE_TVX = 2,
        APP_SOURCE_WEB = 4,
        APP_SOURCE_WX = 6
    }
}
