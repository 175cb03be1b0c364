/*
 * Holds a member's account status read from raw JSON text, and turns it into a
 * Base_UserInfoEventArg or back into a JSON payload. The JSON constructor does not read mobile,
 * email, jid, PicUri or Password; they stay null unless set afterwards. CreateMemberInfoEventArg
 * copies those five straight through. It also stores the member number in the static
 * RendaLiaDAL.m_number, so calling it changes shared state. GetPayContent writes a subset of the
 * account fields back out in a fixed key order.
 */
namespace RendaLia.Models.Internal
{
    using System;
    using global::RendaLia.Models;
    using global::RendaLia.EventHandlers;
    using global::RendaLia.Services;

    public class OnMessageCB_MemberInfoModel
    {
        public string MzNumber { get; set; } = "";
        public string StatusDay { get; set; } = "";
        public string CurrentTime { get; set; } = "";
        public string Msg { get; set; } = "";
        /// <summary>
        /// Defaults to true, so an instance built without a value counts as active in
        /// CreateMemberInfoEventArg.
        /// </summary>
        public bool Access { get; set; } = true;
        public string ValidityDateStr { get; set; }
        public string ValidityMinDateStr { get; set; }
        public string StatusMin { get; set; }
        public string Username { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public string jid { get; set; }
        public int ValidityMin { get; set; }
        public string PicUri { get; set; }
        public string Password { get; set; }
        public OnMessageCB_MemberInfoModel() { }
        /// <summary>
        /// String arguments must be non-null, while access and validityMin are value types taken as
        /// given. mobile, email, jid, PicUri and Password are not set here.
        /// </summary>
        public OnMessageCB_MemberInfoModel(string mzNumber, string statusDay, string currentTime, string msg, bool access, string validityDateStr, string validityMinDateStr, string statusMin, string username, int validityMin)
        {
            this.MzNumber = mzNumber ?? throw new System.ArgumentNullException(nameof(mzNumber));
            this.StatusDay = statusDay ?? throw new System.ArgumentNullException(nameof(statusDay));
            this.CurrentTime = currentTime ?? throw new System.ArgumentNullException(nameof(currentTime));
            this.Msg = msg ?? throw new System.ArgumentNullException(nameof(msg));
            this.Access = access;
            this.ValidityDateStr = validityDateStr ?? throw new System.ArgumentNullException(nameof(validityDateStr));
            this.ValidityMinDateStr = validityMinDateStr ?? throw new System.ArgumentNullException(nameof(validityMinDateStr));
            this.StatusMin = statusMin ?? throw new System.ArgumentNullException(nameof(statusMin));
            this.Username = username ?? throw new System.ArgumentNullException(nameof(username));
            this.ValidityMin = validityMin;
        }

        public OnMessageCB_MemberInfoModel(string json)
        {
            int endIndex = 0;
            string mzNumber = SubStringService.SubString(json, @"""mzNumber"":""", @"""", out endIndex);
            string statusDay = SubStringService.SubString(json, @"""statusDay"":""", @"""", out endIndex);
            string currentTime = SubStringService.SubString(json, @"""currentTime"":""", @"""", out endIndex);
            string msg = SubStringService.SubString(json, @"""msg"":""", @"""", out endIndex);
            // Reads an unquoted boolean up to the next comma. Convert.ToBoolean accepts "true" or
            // "false" in any case, with surrounding spaces, and throws FormatException for other
            // text.
            bool access = Convert.ToBoolean(SubStringService.SubString(json, @"""access"":", @",", out endIndex));
            string validityDateStr = SubStringService.SubString(json, @"""validityDateStr"":""", @"""", out endIndex);
            string validityMinDateStr = SubStringService.SubString(json, @"""validityMinDateStr"":""", @"""", out endIndex);
            string statusMin = SubStringService.SubString(json, @"""statusMin"":""", @"""", out endIndex);
            string username = SubStringService.SubString(json, @"""username"":""", @"""", out endIndex);
            // Reads up to the closing brace, so the value may arrive quoted or bare. Quotes are
            // turned into spaces, which Convert.ToInt32 ignores at the ends. The quoted text "30"
            // becomes " 30 " and then 30, and a bare 30 parses directly. Text that is not a number
            // throws FormatException.
            string _validityMin = SubStringService.SubString(json, @"""validityMin"":", @"}", out endIndex);
            int validityMin = Convert.ToInt32(_validityMin.Replace('"', ' '));

            this.MzNumber = mzNumber ?? throw new System.ArgumentNullException(nameof(mzNumber));
            this.StatusDay = statusDay ?? throw new System.ArgumentNullException(nameof(statusDay));
            this.CurrentTime = currentTime ?? throw new System.ArgumentNullException(nameof(currentTime));
            this.Msg = msg ?? throw new System.ArgumentNullException(nameof(msg));
            this.Access = access;
            this.ValidityDateStr = validityDateStr ?? throw new System.ArgumentNullException(nameof(validityDateStr));
            this.ValidityMinDateStr = validityMinDateStr ?? throw new System.ArgumentNullException(nameof(validityMinDateStr));
            this.StatusMin = statusMin ?? throw new System.ArgumentNullException(nameof(statusMin));
            this.Username = username ?? throw new System.ArgumentNullException(nameof(username));
            this.ValidityMin = validityMin;
        }

        /// <summary>
        /// Prints only the fields the JSON constructor fills; contact details, the picture URI and
        /// the password are left out.
        /// </summary>
        public override string ToString()
        {
            string msg = "";
            msg += "MzNumber: " + this.MzNumber + Environment.NewLine;
            msg += "StatusDay: " + this.StatusDay + Environment.NewLine;
            msg += "CurrentTime: " + this.CurrentTime + Environment.NewLine;
            msg += "Msg: " + this.Msg + Environment.NewLine;
            msg += "Access: " + this.Access.ToString() + Environment.NewLine;
            msg += "ValidityDateStr: " + this.ValidityDateStr + Environment.NewLine;
            msg += "ValidityMinDateStr: " + this.ValidityMinDateStr + Environment.NewLine;
            msg += "StatusMin: " + this.StatusMin + Environment.NewLine;
            msg += "Username: " + this.Username + Environment.NewLine;
            msg += "ValidityMin: " + this.ValidityMin + Environment.NewLine;

            return msg;
        }

        /// <summary>
        /// Type encodes the account state: 0 when Access is false or neither status is OK, 1 when
        /// StatusDay is "dayTypeOk", 2 when only StatusMin is "minTypeOk". The day check comes
        /// first, so with both OK the result is 1. For example, Access true, StatusDay "x" and
        /// StatusMin "minTypeOk" give Type 2, with ValidityDateStr taken from ValidityMinDateStr.
        /// When Type stays 0, ValidityDateStr is not assigned here.
        /// </summary>
        public Base_UserInfoEventArg CreateMemberInfoEventArg()
        {
            Base_UserInfoEventArg e = new Base_UserInfoEventArg();
            e.Number = this.MzNumber;
            e.UserName = this.Username;
            e.Type = 0;
            e.Mobile = mobile;
            e.Email = email;
            e.Jid = jid;
            if (this.Access == false)
            {
                e.Type = 0; // 账户停用
            }
            else
            {
                if (this.StatusDay == "dayTypeOk")
                {
                    e.Type = 1;
                    e.ValidityDateStr = this.ValidityDateStr; // 长期有效账户  
                }
                else if (this.StatusMin == "minTypeOk")
                {
                    e.Type = 2;
                    e.ValidityDateStr = this.ValidityMinDateStr; // 限时账户
                }
            }
            e.ValidityMin = this.ValidityMin;
            e.PicUri = PicUri;
            e.Password = Password;

            // Publishes the number to the shared static field on every call, so the last member
            // converted is the one stored there.
            RendaLiaDAL.m_number = e.Number;

            return e;
        }

        /// <summary>
        /// Builds the JSON text by hand. Access is written as lowercase true or false and
        /// ValidityMin as a bare number, matching JSON literals. For example, MzNumber "100",
        /// Access true and ValidityMin 30 give
        /// {"mzNumber":"100","access":true,...,"validityMin":30,...}. currentTime, msg and username
        /// are not written.
        /// </summary>
        public string GetPayContent()
        {
            string payContent = "";
            payContent += @"{""mzNumber"":""";
            payContent += this.MzNumber + @""",""access"":";
            payContent += this.Access.ToString().ToLower();
            payContent += @",""statusDay"":""";
            payContent += this.StatusDay;
            payContent += @""",""statusMin"":""";
            payContent += this.StatusMin;
            payContent += @""",""validityDateStr"":""";
            payContent += this.ValidityDateStr;
            payContent += @""",""validityMin"":";
            payContent += this.ValidityMin;
            payContent += @",""validityMinDateStr"":""";
            payContent += this.ValidityMinDateStr;
            payContent += @"""}";

            return payContent;
        }
    }
}
