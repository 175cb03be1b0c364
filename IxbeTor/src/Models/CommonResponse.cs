/*
 * A plain reply shape; the cancel and delete calls parse status with bool.Parse and log msg.
 */
namespace IxbeTor.Models
{
    class CommonResponse
    {
        public string status { get; set; }

        public string msg { get; set; }

        public string data { get; set; }
    }
}
