/*
 * Reads the changed enterprise-contact info as a UTF-16 string from the native pointer and
 * publishes it on the calling thread; a zero pointer gives a null Info.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Runtime.InteropServices;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using RendaLia.Enums;

namespace RendaLia.Services
{
    class OnEnterpriseContactChanged_CallBack
    {
        public static OnEnterpriseContactChanged EnterpriseContactChanged = (info) =>
        {
            string str = Marshal.PtrToStringUni(info);
            EventAggregator<EnterpriseContactChangedEventArgs>.Instance.Publish(null, new EnterpriseContactChangedEventArgs { Info = str });
        };
    }
}
