using System;

namespace RendaLia.EventHandlers
{
    //发布命令
    public class CONF_PublishRequestEventArg : EventArgs
    {
        //参数
        public string Number { get; set; }
    }
}
