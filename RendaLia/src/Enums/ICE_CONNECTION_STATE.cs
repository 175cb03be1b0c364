/*
 * ICE connection states 0–4 in progression from NEW (0) through CHECKING and CONNECTED to the two
 * disconnected states.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum ICE_CONNECTION_STATE
    {
        ICE_CONNECTION_CHECKING = 1,
        ICE_CONNECTION_CONNECTED = 2,
        ICE_CONNECTION_DISCONNECTED = 3,
        ICE_CONNECTION_NETWORK_DISCONNECTED = 4,
        ICE_CONNECTION_NEW = 0
    }
}
