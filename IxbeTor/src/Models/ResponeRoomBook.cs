/*
 * Holds a single room id, serialized under the name roomId.
 */
namespace IxbeTor.Models
{
    class ResponeRoomBook
    {
        public string roomId { get; set; }
    }
}
