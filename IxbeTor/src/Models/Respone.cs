/*
 * Generic message envelope with client and request ids, message type, return and result codes, and
 * content of type T.
 */
namespace IxbeTor.Models
{
    internal class Respone<T>
    {       
        public string cliId { get; set; }    
        public string reqId { get; set; }       
        public string msgType { get; set; }
        public string return_code { get; set; }       
        public string result_code { get; set; }      
        public T content { get; set; }
    }
}
