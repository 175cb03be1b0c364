/*
 * Holds the signed-in user's own profile in a single shared instance.
 */
using System;
using XmppService.Model.Generalbusiness;

namespace XmppService.DAL {
    internal class SelfData {
        private SelfData() {

        }
        public RecvUserInfo.Userinfo SelfInfo { get; set; }

        public static readonly SelfData Instance = new Lazy<SelfData>(() => new SelfData()).Value;
    }
}
