/*
 * Login states and errors in 20 members that use 0–19 without gaps. LOGIN_STATE_ members take 0–4
 * in the order NONE, START, LOGINING, LOGIN, LOGOUT. LOGIN_ERROR_ members take 5–19, so a value of
 * 5 or more is always an error code.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum LOGIN_MESSAGE
    {
        /// <summary>
        /// Errors are declared alphabetically, so their numbers do not follow source order; for
        /// example, XML is 5 while AUTH is 10.
        /// </summary>
        LOGIN_ERROR_AUTH = 10,
        LOGIN_ERROR_BIND = 11,
        LOGIN_ERROR_CONNECTION_CLOSED = 12,
        LOGIN_ERROR_DOCUMENT_CLOSED = 13,
        LOGIN_ERROR_MISSING_USERNAME = 16,
        LOGIN_ERROR_NETWORK_TIMEOUT = 15,
        LOGIN_ERROR_PING_TIME_OUT = 19,
        LOGIN_ERROR_SOCKET = 14,
        LOGIN_ERROR_STREAM = 6,
        LOGIN_ERROR_STREAM_CONFLICT = 17,
        LOGIN_ERROR_TLS = 9,
        LOGIN_ERROR_UNAUTHORIZED = 8,
        LOGIN_ERROR_VERSION = 7,
        LOGIN_ERROR_XML = 5,
        LOGIN_ERROR_XMPP_THREAD_NEW_FAILURE = 18,
        LOGIN_STATE_LOGIN = 3,
        LOGIN_STATE_LOGINING = 2,
        LOGIN_STATE_LOGOUT = 4,
        LOGIN_STATE_NONE = 0,
        LOGIN_STATE_START = 1
    }
}
