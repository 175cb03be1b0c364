/*
 * Generic envelope with status and message; the JSON key data deserializes into t.
 */
namespace IxbeTor.Models
{
    internal class GetRespone<T>
    {
        public string status { get; set; }
        public string msg { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public T t { get; set; }
    }
}
