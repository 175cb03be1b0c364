/*
 * Shared state of the current peer-to-peer call: its sid, whether this side placed it, the peer's
 * user info or offer, and a queue of answer candidates. The queue is only touched under a lock, so
 * callbacks on different threads can add and take candidates.
 */
using System;
using System.Collections.Generic;
using XmppService.Model;
using XmppService.Model.Generalbusiness;

namespace XmppService.DAL {
    internal class P2PData {
        private P2PData() {

        }
        internal int PeerConntationId { get; set; }

        public bool IsCall { get; set; } = false;
        /// <summary>
        /// First-in first-out, so candidates come back in arrival order.
        /// </summary>
        private Queue<P2PCandidateContentModel> p2PAnswerCandidatas = new Queue<P2PCandidateContentModel>();
        private static readonly object obj = new object();

        /// <summary>
        /// 当前Sid
        /// </summary>
        public String P2PSid { get; set; }

        public RecvUserInfo.Userinfo P2PCallObject { get; set; }

        public P2PInitiateContentModel P2PAnswerObject { get; set; }


        public void AddAnswerCandidata(P2PCandidateContentModel p2PCandidate) {
            lock (obj) {
                p2PAnswerCandidatas.Enqueue(p2PCandidate);
            }
        }

        public P2PCandidateContentModel GetAnwserCandidatas() {
            lock (obj) {
                if (p2PAnswerCandidatas.Count > 0) {
                    return p2PAnswerCandidatas.Dequeue();
                }
                // Null signals an empty queue instead of an exception.
                return null;
            }
        }

        public void ClearAnswerCandidatas() {
            lock (obj) {
                p2PAnswerCandidatas.Clear();
            }
        }

        public static readonly P2PData Instance = new Lazy<P2PData>(() => new P2PData()).Value;
    }
}
