/*
 * Turns the native incoming-call notice into call state and a P2P incoming event, all on the
 * calling thread. For both audio and stream calls the peer is recorded by mobile number when one
 * is given and by number otherwise. Only the stream case also clears the conference flag and
 * passes the nick and mobile on, and other media types are ignored.
 */
using MToolKit.MVVM.Framework;
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;

namespace RendaLia.Services
{
    class OnCallIncoming_CallBack
    {
        public static OnCallIncoming CallIncoming = new OnCallIncoming((type, number, nick, mobile) =>
        {
            switch (type)
            {
                case IXVOVO_MEDIA_TYPE.IXVOVO_MEDIA_AUDIO:
                {
                    RendaLiaDAL.m_p2pNum = string.IsNullOrEmpty(mobile) ? number : mobile;
                    RendaLiaDAL.m_is_audio = true;

                    EventAggregator<P2P_IncomingEventArg>.Instance.Publish(null, new P2P_IncomingEventArg()
                    {
                        Number = number,
                        IsAudio = true
                    });
                    break;
                }
                case IXVOVO_MEDIA_TYPE.IXVOVO_MEDIA_STREAM:
                {
                    RendaLiaDAL.m_p2pNum = string.IsNullOrEmpty(mobile) ? number : mobile;
                    RendaLiaDAL.m_is_audio = false;
                    // With the flag cleared, a later call record takes the one-to-one branch and
                    // reports m_p2pNum.
                    RendaLiaDAL.m_is_confere = false;
                    MToolkit.Log.LogHelper.LogInfo("OnCallInComing---m_is_confere");

                    EventAggregator<P2P_IncomingEventArg>.Instance.Publish(null, new P2P_IncomingEventArg()
                    {
                        Number = number,
                        IsAudio = false,
                        NickName = nick,
                        Mobile = mobile
                    });
                    break;
                }
            }
        });
    }
}
