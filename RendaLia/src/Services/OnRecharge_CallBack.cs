/*
 * Supplies the OnRecharge delegate as a handler that ignores its flag and takes no action.
 */
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using MToolkit.Log;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnRecharge_CallBack
    {
        public static OnRecharge Recharge = (bool info) =>
        {
        };
    }
}
