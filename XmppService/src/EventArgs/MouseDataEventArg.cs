/*
 * Carries one cursor update for a captured screen: a position, two pairs of size values, a cursor
 * image as bytes, and a visibility flag. Every member is a plain auto-property, so nothing here
 * enforces the stated [0.0,1.0] range or checks the image bytes. The code that raises the event
 * must keep those values consistent.
 */
using System;

namespace XmppService.EventArgs
{
    public class MouseDataEventArg : System.EventArgs
    {
        #region Public Properties

        /// <summary>
        /// 鼠标在屏幕捕获区域的位置(这两个值属于[0.0,1.0])
        /// </summary>
        public double PositionX
        {
            get;
            set;
        }
        /// <summary>
        /// Uses the same [0.0,1.0] range noted above PositionX, and it is just as unchecked.
        /// </summary>
        public double PositionY
        {
            get;
            set;
        }

        /// <summary>
        /// 屏幕宽高X
        /// </summary>
        public double Width
        {
            get;
            set;
        }

        /// <summary>
        /// 屏幕高度Y
        /// </summary>
        public double Height
        {
            get;
            set;
        }

        /// <summary>
        /// 屏幕宽
        /// </summary>
        public double YWidth
        {
            get;
            set;
        }
        /// <summary>
        /// 屏幕高
        /// </summary>
        public double YHeight
        {
            get;
            set;
        }
        /// <summary>
        /// 鼠标图片JPG
        /// </summary>
        public byte[] Data
        {
            get;
            set;
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool isMouseShow
        {
            get;
            set;
        }
        #endregion
    }
}
