/*
 * Header written as the head of each TCP frame; dataType names the frame kind, such as conn_reg or
 * data_12358.
 */
namespace IxbeTor.Models
{
    public class BaseInfo
    {
        public string dataType { get; set; }

        public string number { get; set; }

        public string source { get; set; }

        public string reqId { get; set; }

        public string ver { get; set; }

        public string business_key { get; set; }
    }
}
