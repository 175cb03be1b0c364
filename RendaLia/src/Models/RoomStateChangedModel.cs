using RendaLia.Enums;

namespace RendaLia.Models
{
    /// <summary>
    /// Content holds a different type depending on ChangedType, so readers must cast to match it.
    /// </summary>
    public class RoomStateChangedModel
    {
        public RoomStateChangedEnum ChangedType { get; set; }

        public object Content { get; set; }
    }
}
