/*
 * Call message codes cover 0 through 10 with no gap. The USER_STATE_ members take 0–4, 6 and 7,
 * while 5 and 8–10 hold protocol mismatch, answer, reject and failure.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum CALL_MESSAGE
    {
        CALL_FAILURE = 10,
        USER_CALL_ANSWER = 8,
        USER_CALL_REJECT = 9,
        USER_SIG_PROTOCOL_DISMATCH = 5,
        USER_STATE_ONLINE = 0,
        USER_STATE_OFFLINE = 1,
        USER_STATE_CLOSURE = 2,
        USER_STATE_CNACELLATION = 3,
        USER_STATE_NOT_EXIST = 4,
        USER_STATE_CALLING = 6,
        USER_STATE_UPGRADE = 7
    }
}
