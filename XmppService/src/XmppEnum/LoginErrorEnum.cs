/*
 * Lists the error codes that accompany a login state. Values count up from None = 0 in declaration
 * order, so PingTimeout is 15 and Cancel is 16.
 */
using System;

namespace XmppService.XmppEnum
{
    /// <summary>
    /// XMPP Login returns error enum value
    /// </summary>
    public enum LoginErrorEnum
    {
        None = 0,
        Xml,
        Stream,
        Version,
        Unauthorized,
        TLS,
        Authorized,
        Bind,
        ConnetionClosed,
        DocumentClosed,
        Socket,
        NetworkTimeout,
        MissingUserName,
        StreamConflict,
        XmppThreadNewFailure,
        PingTimeout,
        Cancel
    }
}
