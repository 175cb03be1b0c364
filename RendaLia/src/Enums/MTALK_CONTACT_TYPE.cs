/*
 * Implicit values add 0, delete 1, update 2, unlike Basic_MessageEnum's contact numbers.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum MTALK_CONTACT_TYPE
    {
        MTALK_CONTACT_ADD,
        MTALK_CONTACT_DELETE,
        MTALK_CONTACT_UPDATE
    }
}
