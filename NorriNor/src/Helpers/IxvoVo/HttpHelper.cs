using MToolkit.Log;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IxbeTor;

namespace NorriNor.Helpers.IxvoVo
{
    public class HttpHelper
    {
        public static string Get(string url, string jid = "", string vwt = "", string contentType = @"application/json")
        {
            try
            {
                if (!url.StartsWith("https://") && !url.Contains(@"http://"))
                {
                    url = @"http://" + url;
                }
                HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create(url);

                wReq.Method = @"Get";
                wReq.ContentType = contentType;
                wReq.Accept = @"application/json";
                wReq.Headers.Add("Cache-Control", "no-cache");

                // The jid and vwt headers are sent only when non-empty.
                if (!string.IsNullOrEmpty(jid))
                    wReq.Headers.Add("jid", jid);
                if (!string.IsNullOrEmpty(vwt))
                    wReq.Headers.Add("vwt", vwt);

                // A non-success status makes GetResponse throw a WebException, which the catch
                // turns into an empty string.
                HttpWebResponse response = (HttpWebResponse)wReq.GetResponse();

                Stream sm = response.GetResponseStream();


                // The body is decoded as UTF-8 whatever charset the server declares, and the whole
                // text is logged at info level before it is returned.
                StreamReader sr = new StreamReader(sm, Encoding.UTF8);
                string value = sr.ReadToEnd();
                response.Close();
                LogHelper.LogInfo(value);
                return value;

            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Retry count, timeout, cancellation and description are passed straight to the library
        /// call; a cancelled request also ends in the catch and returns an empty string.
        /// </summary>
        public static async Task<string> GetAsync(string address, string jid = null, string vwt = null, int maxRetry = 3, TimeSpan? timeout = null, CancellationToken cancellationToken = default, string requestDescription = "GET Request")
        {
            try
            {
                if (!address.StartsWith("https://") && !address.Contains("http://"))
                    address = "http://" + address;
                return await IxbeTor.Helper.HttpHelper.GetRequestAsync(address, jid, vwt, maxRetry, timeout, cancellationToken, requestDescription);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Sends content as a UTF-8 body with the caller's content type and without jid or vwt
        /// headers.
        /// </summary>
        public static string Post(string url, string content, string contentType)
        {
            try
            {
                if (!url.StartsWith("https://"))
                {
                    if (!url.Contains(@"http://"))
                    {
                        url = @"http://" + url;
                    }
                }

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                byte[] sendBytes = Encoding.UTF8.GetBytes(content);

                request.Method = "POST";
                request.ContentType = contentType;
                request.Accept = "application/json";
                request.Headers.Add("Cache-Control", "no-cache");

                // The body has to be fully written and its stream closed before GetResponse reads
                // the reply.
                Stream stream = request.GetRequestStream();
                stream.Write(sendBytes, 0, sendBytes.Length);
                stream.Close();
                WebResponse response = request.GetResponse();
                stream = response.GetResponseStream();
                using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8))
                {
                    string reValue = streamReader.ReadToEnd();
                    stream.Close();
                    response.Close();
                    return reValue;
                }

            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Async counterpart of Post that also forwards jid, vwt, retry, timeout, cancellation and
        /// the media type, JSON by default, to the library.
        /// </summary>
        public static async Task<string> PostAsync(string address, string content, string jid = null, string vwt = null, int maxRetry = 3, TimeSpan? timeout = null, CancellationToken cancellationToken = default, string requestDescription = "POST Request", string mediaType =@"application/json")
        {
            try
            {
                if (!address.StartsWith("https://") && !address.Contains("http://"))
                {
                    address = "http://" + address;
                }
                return await IxbeTor.Helper.HttpHelper.PostRequestAsync(address, content, jid, vwt, maxRetry, timeout, cancellationToken, requestDescription, mediaType);
            }
            catch (Exception exception)
            {
                LogHelper.LogError(exception);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same flow as Post with the PUT method: the UTF-8 body is written first, the response is
        /// read as UTF-8, and failures are logged and returned as an empty string.
        /// </summary>
        public static string Put(string url, string content, string contentType)
        {
            try
            {
                if (!url.StartsWith("https://"))
                {
                    if (!url.Contains(@"http://"))
                    {
                        url = @"http://" + url;
                    }
                }

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                byte[] sendBytes = Encoding.UTF8.GetBytes(content);

                request.Method = "PUT";
                request.ContentType = contentType;
                request.Accept = "application/json";
                request.Headers.Add("Cache-Control", "no-cache");

                Stream stream = request.GetRequestStream();
                stream.Write(sendBytes, 0, sendBytes.Length);
                stream.Close();
                WebResponse response = request.GetResponse();
                stream = response.GetResponseStream();
                using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8))
                {
                    string reValue = streamReader.ReadToEnd();
                    stream.Close();
                    response.Close();
                    return reValue;
                }

            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return string.Empty;
            }
        }
    }
}
