using System;
using System.Linq;
using System.Text;

namespace CallService.MediaHelper
{
    public class HttpHelper
    {
        public static string Get(string url, string jid = "", string vwt = "", string contentType = "application/json")
        {
            try
            {
                if (!url.StartsWith("https://") && !url.Contains("http://"))
                {
                    url = $"http://{url}";
                }
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);
                request.Method = "Get";
                request.ContentType = contentType;
                request.Accept = "application/json";
                request.Headers.Add("Cache-Control", "no-cache");
                if (!string.IsNullOrEmpty(jid)) request.Headers.Add("jid", jid);
                if (!string.IsNullOrEmpty(vwt)) request.Headers.Add("vwt", vwt);
                // The using chain disposes reader, stream and response in reverse order even when
                // reading throws.
                using (System.Net.WebResponse webResponse = request.GetResponse())
                using (System.IO.Stream myResponseStream = webResponse.GetResponseStream()) //得到回写的字节流  
                using (System.IO.StreamReader myStreamReader = new System.IO.StreamReader(myResponseStream, System.Text.Encoding.UTF8))
                {
                    return myStreamReader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // Any failure returns an empty string, including a null url, which throws on
                // StartsWith.
                return string.Empty;
            }
        }
        public static string Post(string url, string content, string contentType)
        {
            try
            {
                // The same scheme rule as Get, written as nested checks.
                if (!url.StartsWith("https://"))
                {
                    if (!url.Contains("http://"))
                    {
                        url = $"http://{url}";
                    }
                }
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(content);
                request.Method = "POST";
                request.ContentType = contentType;
                request.Accept = "application/json";
                request.Headers.Add("Cache-Control", "no-cache");
                // The request stream is written and closed before GetResponse, because
                // HttpWebRequest sends the body only once that stream is closed.
                System.IO.Stream newStream = request.GetRequestStream();
                newStream.Write(buffer, 0, buffer.Length);
                newStream.Close();

                // The response and its stream are closed explicitly inside the reader block rather
                // than by their own using statements.
                var response = request.GetResponse();
                newStream = response.GetResponseStream();
                using (System.IO.StreamReader sr = new System.IO.StreamReader(newStream, System.Text.Encoding.UTF8))
                {
                    var retString = sr.ReadToEnd();
                    newStream.Close();
                    response.Close();
                    return retString;
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed the same way as in Get.
                return string.Empty;
            }
        }

        /// <summary>
        /// Identical to Post except for the PUT method.
        /// </summary>
        public static string Put(string url, string content, string contentType)
        {
            try
            {
                if (!url.StartsWith("https://"))
                {
                    if (!url.Contains("http://"))
                    {
                        url = $"http://{url}";
                    }
                }
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(content);
                request.Method = "PUT";
                request.ContentType = contentType;
                request.Accept = "application/json";
                request.Headers.Add("Cache-Control", "no-cache");
                System.IO.Stream newStream = request.GetRequestStream();
                newStream.Write(buffer, 0, buffer.Length);
                // The request stream must be closed before GetResponse, as in Post.
                newStream.Close();

                var response = request.GetResponse();
                newStream = response.GetResponseStream();
                using (System.IO.StreamReader sr = new System.IO.StreamReader(newStream, System.Text.Encoding.UTF8))
                {
                    var retString = sr.ReadToEnd();
                    newStream.Close();
                    response.Close();
                    return retString;
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed the same way as in Get and Post.
                return string.Empty;
            }
        }        
    }
}
