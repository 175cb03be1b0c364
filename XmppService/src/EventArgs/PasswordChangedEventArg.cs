/*
 * Empty event data: raising the event is the whole message, and it carries no values.
 */
using System;

namespace XmppService.EventArgs
{
    public class PasswordChangedEventArg : System.EventArgs
    {
    }
}
