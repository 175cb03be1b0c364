/*
 * Keeps the logged-in number statically; login-time conference requests send it.
 */
namespace XmppService.DAL {
    internal class LoginData {
        public static string number { get; set; }
    }
}
