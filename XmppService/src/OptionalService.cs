using XmppService.Enum;
using XmppService.XmppHelper;

namespace XmppService
{
    /// <summary>
    /// Contact and configuration calls are passed straight to the user and server info helpers; the
    /// bool result is the helper's own.
    /// </summary>
    public class OptionalService
    {
        /// <summary>
        /// 添加联系人
        /// </summary>
        /// <param name="nickName"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool AddContact(string nickName, string number)
        {
            return XmppUserinfoHelper.AddContact(nickName, number);
        }

        /// <summary>
        /// 获取联系人
        /// </summary>
        /// <param name="contactVersion"></param>
        /// <returns></returns>
        public static bool GetContactBatch(string contactVersion)
        {
            return XmppUserinfoHelper.GetContactBatch(contactVersion);
        }

        /// <summary>
        /// 更新联系人
        /// </summary>
        /// <param name="nickName"></param>
        /// <param name="number"></param>
        /// <param name="newNumber"></param>
        /// <returns></returns>
        public static bool UpdateContact(string nickName, string number, string newNumber, bool autoAnswer = false)
        {
            // autoAnswer is accepted but not passed on to the helper.
            return XmppUserinfoHelper.UpdateContact(nickName, number, newNumber);
        }

        /// <summary>
        /// 删除联系人
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool DeleteContact(string number)
        {
            return XmppUserinfoHelper.DeleteContact(number);
        }

        /// <summary>
        /// 获取web端令牌
        /// </summary>
        /// <returns></returns>
        public static bool GetWebToken()
        {
            return XmppUserinfoHelper.GetWebToken();
        }


        /// <summary>
        /// Requests the configuration for the given number from the server info helper.
        /// </summary>
        public static bool GetConfiguration(string number)
        {
            return XmppServerInfoHelper.GetConfigInfo(number);
        }

    }
}
