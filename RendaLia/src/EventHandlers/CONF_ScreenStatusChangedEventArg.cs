using System;

namespace RendaLia.EventHandlers
{
	public class CONF_ScreenStatusChangedEventArg : EventArgs
	{
        /// <summary>
        /// The number fields below are described only for the QHD_SRC type; ScreenSrcType is a
        /// plain string, so compare it exactly.
        /// </summary>
        public bool IsScreen { get; set; }
        /// <summary>
        /// 当大小屏类型为QHD_SRC时，该值为为共享人的number
        /// </summary>
        public string ScreenNumber { get; set; }

        /// <summary>
        /// 当大小屏类型为QHD_SRC时，该值为当前会议主持人的number
        /// </summary>
        public string SrcScreenNumber { get; set; }


        /// <summary>
        /// 大小屏类型  QHD_SRC  QHD_CAM   可根据这个值去进行显示那一路的状态
        /// </summary>
        public string ScreenSrcType { get; set; }
    }
}
