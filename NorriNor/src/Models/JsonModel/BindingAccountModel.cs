namespace NorriNor.Models.JsonModel
{
    /// <summary>
    /// Answer of /restapi/account/bindPhoneOrEmail and unBindPhoneOrEmail: code 200 with status
    /// true is success; data.bindIf holds the addresses now bound to the account.
    /// </summary>
    public class BindingAccountModel
    {
        public int code { get; set; }

        public bool status { get; set; }

        public string msg { get; set; }

        public BindingData data { get; set; }

        public class BindingData
        {
            public BindInfo bindIf { get; set; }
        }

        public class BindInfo
        {
            public string mobile { get; set; }

            public string email { get; set; }
        }
    }
}
