/*
 * Supplies the OnUpdateContactByOther delegate as a handler that receives a contact update and a
 * version string and takes no action.
 */
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using MToolkit.Log;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnUpdateContactByOther_CallBack
    {
        public static OnUpdateContactByOther UpdateContactByOther = (ContactUpdateInfo contact, string contactver) =>
        {
        };
    }
}
