/*
 * Pairs a RoomStateChangedEnum kind with an untyped object Content.
 */
namespace XmppService.Model
{
    class RoomStateChangedModel
    {
        public XmppService.XmppEnum.RoomStateChangedEnum ChangedType { get; set; }
        public object Content { get; set; }
    }
}
