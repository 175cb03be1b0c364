/*
 * USB change kinds: add is 0 and remove is 1; OnUsbChanged delivers one.
 */
namespace RendaLia.Enums
{
    public enum USB_CHANGE_TYPE
    {
        USB_CHANGE_ADD = 0,
        USB_CHANGE_REMOVE
    };
}
