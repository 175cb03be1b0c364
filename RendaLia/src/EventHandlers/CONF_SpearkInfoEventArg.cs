using System;

namespace RendaLia.EventHandlers
{
    /// <summary>
    /// Value is a bare int, so numbers other than 1 and 2 are not rejected here.
    /// </summary>
    public class CONF_SpearkInfoEventArg:EventArgs
    {
        /// <summary>
        /// 当前正在说话的Number信息  如果为“”表示当前无人 Value==1 开始说话  Value==2 停止说话
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 1表示开始说话，2表示说话结束
        /// </summary>
        public int Value { get; set; }
    }
}
