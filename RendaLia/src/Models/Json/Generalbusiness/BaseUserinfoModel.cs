namespace RendaLia.Models.Json.Generalbusiness
{
    /// <summary>
    /// Basic account fields for a user. IsSelf marks the record that belongs to the logged-in
    /// account.
    /// </summary>
    internal class BaseUserinfoModel
    {
        /// <summary>
        /// 账户号码
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 账户昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 头像ID
        /// </summary>
        public string AvatarID { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 是否自己
        /// </summary>
        public bool IsSelf { get; set; }

        /// <summary>
        /// jid
        /// </summary>
        public string Jid { get; set; }
    }
}
