/*
 * Stream request kinds: Up 0 (default), Add 1, Delete 2.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum RequestVideoStreamType
    {
        Add = 1,
        Delete = 2,
        Up = 0
    }
}
