/*
 * Event data that carries one LOGIN_STATE value in its settable State property.
 */
using System;
using RendaLia.Enums;

namespace RendaLia.EventHandlers
{
    public class Base_LoginStateChangedEventArg : EventArgs
    {
        public LOGIN_STATE State { get; set; }
    }
}
