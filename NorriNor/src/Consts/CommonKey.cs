/*
 * Holds process-wide server addresses as public static mutable strings that any code can read or
 * reassign. Three base addresses are set inline, and every other entry starts empty except
 * EnterpriseContact, which starts null. ClearAll writes empty strings to the fields it lists and
 * leaves the base addresses unchanged.
 */
namespace NorriNor.Consts
{
    public class CommonKey
    {
        //common
        public static string ServerCommon = @"http://ixvovo.com";

        public static string ServerCommonByHttps = @"https://ixvovo.com";
        public static string WeChatOpenServer = @"https://open.weixin.qq.com";

        public static string RegisterCommon = "";

        public static string InvoicePrintServerCommon = "";
        public static string PayServerCommon = "";
        public static string LoginServerCommon = "";
        public static string GetIconAddress = "";
        public static string DataReportAddress = "";
        public static string RoomBook = "";
        public static string DelBook = "";
        public static string ExitBook = "";
        public static string MyInfo = "";
        public static string Upgrade = "";
        public static string ShareCodeApply = "";
        public static string ShareAddress = "";
        /// <summary>
        /// Unlike the other entries it starts null, so readers must handle null until ClearAll sets
        /// it to an empty string.
        /// </summary>
        public static string EnterpriseContact;
        public static string Useragreement = "";
        public static string Privprivacypolicy = "";
        public static string MyIfBatch = "";
        public static string RoombookSet = "";
        public static string MyIfSet = "";
        public static string SyncPastMeetings = "";
        public static string PastMeetingDetails = "";
        public static string DeletePastMeetings = "";
        public static string DownloadConfDetails = "";
        public static string RoomBookInfo = "";
        public static string JoinEnterprise = "";
        public static string ExitEnterprise = "";

        /// <summary>
        /// Fields that are not listed here, such as RegisterCommon or ExitBook, keep their values
        /// across a call.
        /// </summary>
        public static void ClearAll()
        {
            InvoicePrintServerCommon = "";
            PayServerCommon = "";
            LoginServerCommon = "";
            GetIconAddress = "";
            GetIconAddress = "";
            DataReportAddress = "";
            RoomBook = "";
            DelBook = "";
            MyInfo = "";
            Upgrade = "";
            ShareCodeApply = "";
            ShareAddress = "";
            EnterpriseContact = "";
            Useragreement = "";
            Privprivacypolicy = "";
            MyIfBatch = "";
            RoombookSet = "";
            MyIfSet = "";
        }
    }
}
