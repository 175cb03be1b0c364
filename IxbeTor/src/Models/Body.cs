/*
 * Wraps a payload under the JSON key "body", next to a BaseInfo head.
 */
using Newtonsoft.Json;

namespace IxbeTor.Models
{
    class Body<T>
    {
        [JsonProperty("body")]
        public T t { get; set; }

        public BaseInfo head { get; set; }
    }
}
