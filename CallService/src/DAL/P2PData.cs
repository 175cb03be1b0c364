/*
 * Keeps process-wide state for one peer-to-peer call: flags, a session id, the remote party and
 * the answer payload, plus a first-in first-out queue of answer candidates. Only the queue is
 * guarded. AddAnswerCandidata, GetAnwserCandidatas and ClearAnswerCandidatas all lock the same
 * object, so producers and a polling consumer can run on different threads.
 */
using System;
using System.Collections.Generic;
using CallService.Model;
using XmppService.Model;
using UserinfoModel = CallService.Model.UserinfoModel;

namespace CallService.DAL
{
    internal class P2PData
    {
        /// <summary>
        /// Reading Value at once builds the single instance during static initialization.
        /// </summary>
        public static readonly P2PData Instance = new Lazy<P2PData>(() => new P2PData()).Value;
        private static readonly object obj = new object();

        public bool IsCall { get; set; } = false;

        /// <summary>
        /// True while the peer connection of an outgoing call is being built.
        /// </summary>
        public bool IsCreateing { get; set; } = false;

        Queue<P2PCandidateContentModel> p2PAnswerCandidatas = new Queue<P2PCandidateContentModel>();
        private P2PData()
        {
        }
        internal int PeerConntationId { get; set; }
        public string P2PSid { get; set; }
        public UserinfoModel P2PCallObject { get; set; }
        public P2PInitiateContentModel P2PAnswerObject { get; set; }
        public void AddAnswerCandidata(P2PCandidateContentModel p2PCandidate)
        {
            lock (obj)
            {
                p2PAnswerCandidatas.Enqueue(p2PCandidate);
            }
        }
        public P2PCandidateContentModel GetAnwserCandidatas()
        {
            lock (obj)
            {
                if (p2PAnswerCandidatas.Count > 0)
                {
                    return p2PAnswerCandidatas.Dequeue();
                }
                else
                {
                    // An empty queue yields null, so a polling caller stops on null instead of
                    // catching an exception.
                    return null;
                }
            }
        }

        public void ClearAnswerCandidatas()
        {
            lock (obj)
            {
                p2PAnswerCandidatas.Clear();
            }
        }

    }
}
