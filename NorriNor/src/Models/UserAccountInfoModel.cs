namespace NorriNor.Models
{
    /// <summary>
    /// The signed-in account as the server reports it (UserInfoDPLService.UserAccount).
    /// </summary>
    public class UserAccountInfoModel
    {
        public string Number { get; set; }

        /// <summary>
        /// 显示用的号码，10位号码为"123 456 7890"
        /// </summary>
        public string MzNumber { get; set; }

        public string Password { get; set; }

        public string UserName { get; set; }

        public string Mobile { get; set; }

        public string Email { get; set; }

        public string EnterpriseName { get; set; }
    }
}
