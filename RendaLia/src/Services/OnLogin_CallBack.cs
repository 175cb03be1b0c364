/*
 * Exposes a static ONLOGIN_CALLBACK delegate that takes a state and an error string and starts a
 * new thread on each call.
 */
using RendaLia.Enums;
using MToolkit.Log;
using RendaLia.Struct;
using RendaLia.Services;

namespace RendaLia.Services
{
    class OnLogin_CallBack
    {
        public static ONLOGIN_CALLBACK _fun_ONLOGIN_CALLBACK =
            (state, strErr) =>
            {
                System.Threading.Thread worker = new System.Threading.Thread(
                    delegate()
                    {
                        
                    }
                    );
                worker.Start();

            };
    }
}
