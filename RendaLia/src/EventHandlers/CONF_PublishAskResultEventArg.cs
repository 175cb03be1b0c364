/*
 * An EventArgs subclass that adds no members, so it holds no data of its own.
 */
using System;

namespace RendaLia.EventHandlers
{
    public class CONF_PublishAskResultEventArg : EventArgs
    {
    }
}
