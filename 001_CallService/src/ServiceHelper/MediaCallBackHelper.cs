using System.Linq;
using CallService.DAL;

namespace CallService.ServiceHelper
{
    /// <summary>
    /// Keeps, for each peer connection that media callbacks will report on, the state its data
    /// channel handlers read (ConferenceData.PeerConnectionInfoList). The first commit imports no
    /// native entry point that registers media callbacks, so nothing is handed to the library.
    /// </summary>
    internal class MediaCallBackHelper
    {
        public static void RegistMediaCallBack(int peerConnectionId, bool useYuv)
        {
            var list = ConferenceData.Instance.PeerConnectionInfoList;
            lock (list)
            {
                if (!list.Any(p => p.PeerConnectionId == peerConnectionId))
                    list.Add(new ConferenceData.PeerconnectionInfo { PeerConnectionId = peerConnectionId });
            }
        }
    }
}
