/*
 * Holds a single share code, serialized under the name share_code.
 */
namespace IxbeTor.Models
{
    public class ShareCode
    {
        public string share_code { get; set; }

    }
}
