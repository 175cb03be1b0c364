/*
 * Holds a static OnXmppRecvServerInfo delegate that routes server notices by action. Only
 * notice_config_info has an effect: GetConfigInfo republishes its raw content unchanged as a
 * GetConfiguration event. Every other action, listed or not, is ignored.
 */
using System;
using RendaLia.Enums;
using RendaLia.EventAggregator;
using RendaLia.EventHandlers;
using RendaLia.Struct;

namespace RendaLia.Services
{
    class OnXmppRecvServerInfoCallback
    {
        internal static OnXmppRecvServerInfo serverInfo = new OnXmppRecvServerInfo((action, content) =>
           {
               switch (action)
               {
                   case "notice_member_info":
                       break;
                   case "notice_config_info":
                       GetConfigInfo(content);
                       break;
                   case "synergy":
                       break;
               }
           });
        internal static void GetMemberInfo()
        {

        }

        internal static void GetConfigInfo(string config)
        {
            EventAggregator<Base_DataEventArgs>.Instance.Publish(null, new Base_DataEventArgs
            {
                Type = Basic_MessageEnum.GetConfiguration,
                Content = config
            });
        }
    }
}
