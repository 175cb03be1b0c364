/*
 * The expiration handler has an empty body: the info argument changes no state and nothing is
 * published.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Struct;
using RendaLia.Enums;

namespace RendaLia.Services
{
    class OnExpiration_CallBack
    {
        public static OnExpiration Expiration = (info) =>
        {

        };
    }
}
