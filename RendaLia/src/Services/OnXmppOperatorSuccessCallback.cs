/*
 * Supplies the OnXmppOperatorSuccess delegate as an internal handler that receives a content
 * string and takes no action.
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
    class OnXmppOperatorSuccessCallback
    {
        internal static OnXmppOperatorSuccess operatorSuccess = (string content) =>
        {

        };
    }
}
