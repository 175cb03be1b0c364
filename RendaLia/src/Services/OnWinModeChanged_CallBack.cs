/*
 * Supplies the OnWinModeChanged delegate as a handler that receives the room window mode and takes
 * no action.
 */
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using MToolkit.Log;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnWinModeChanged_CallBack
    {
        public static OnWinModeChanged WinModeChanged = (ROOM_WIN_MODE mode) =>
        {
        };
    }
}
