/*
 * Declares an internal status enum with four values, numbered 0 to 3 in declaration order.
 */
using System.Collections.Concurrent;
using CallService.Enum;
using CallService.Model;
using Newtonsoft.Json;
using XmppService.Model;

namespace CallService.DAL
{
    internal enum CurrentStatus
    {
        Online,
        Offline,
        P2Ping,
        Conferenceing
    }
}
