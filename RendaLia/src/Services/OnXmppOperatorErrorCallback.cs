/*
 * Supplies the OnXmppOperatorError delegate as an internal handler that receives content and
 * reason strings and takes no action.
 */
using RendaLia.Struct;
using RendaLia.Enums;
using RendaLia.Helpers;
using RendaLia.EventAggregator;
using RendaLia.EventHandlers;
using RendaLia.DAL;
using MToolkit.Log;
namespace RendaLia.Services
{
    class OnXmppOperatorErrorCallback
    {
        internal static OnXmppOperatorError operatorError = (string content, string reason) =>
        {
        };
    }
}
