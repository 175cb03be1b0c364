/*
 * Basic message kinds numbered 0–6 explicitly. Reordering members is harmless, but changing a
 * number alters what casts produce.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum Basic_MessageEnum
    {
        ContactAdd = 1,
        ContactDelete = 3,
        ContactUpdate = 2,
        GetConfiguration = 6,
        GetContacts = 4,
        GetWebToken = 5,
        QueryUser = 0
    }
}
