using XmppService.XmppEnum;

namespace CallService.Model
{
    /// <summary>
    /// The concrete type of Content depends on ChangedType, so read ChangedType first.
    /// </summary>
    class RoomStateChangedModel
    {
        /// <summary>
        /// 房间统一状态更改消息(请参考 RoomStateChangedEnum)
        /// </summary>
        public RoomStateChangedEnum ChangedType { get; set; }
        /// <summary>
        /// 根据 ChangeType 的不同, 序列化成不同的实体.
        /// 当为大多数消息类型时, 表示房间上下文中内容被对应类型内容替换;
        /// 当为 OnMobileListChnage 时, 表示房间列表中添加或修改内容, 包括自己
        /// </summary>
        public object Content { get; set; }
    }
}
