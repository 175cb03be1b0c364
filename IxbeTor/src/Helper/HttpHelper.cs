/*
 * Sends GET and POST requests through one static HttpClient and returns the response body as a
 * string, retrying failed attempts. Each attempt builds a fresh request, adds the jid and vwt
 * headers only when they are non-empty, sets Cache-Control to no-cache, and runs under a
 * per-attempt timeout linked to the caller's token. A timeout retries at once, while an
 * HttpRequestException (including a non-success status) retries after one second. The last failure
 * is rethrown as TimeoutException or HttpRequestException, and cancellation by the caller is not
 * caught, so it propagates unchanged.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace IxbeTor.Helper
{
    /// <summary>
    /// Holds no state apart from the shared client, so every member is static and callers never
    /// create an instance.
    /// </summary>
    public class HttpHelper
    {
        // Create a shared HttpClient instance for efficiency.

        /// <summary>
        /// 构造实例
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Get,Async.
        /// </summary>
        public static async Task<string> GetRequestAsync(string  address, string jid =null,string vwt=null, int maxRetry = 3, TimeSpan? timeout = null, CancellationToken cancellationToken = default, string requestDescription = "GET Request")
        {
            // Each attempt gets the full timeout, so with the defaults a call can wait up to 3 ×
            // 30 s plus two one-second pauses.
            timeout ??= TimeSpan.FromSeconds(30); // 默认超时时间为 30 秒
            int retryCount = 0;

            // retryCount counts failed attempts, so maxRetry is the total number of attempts and
            // not the number of extra ones.
            while (retryCount < maxRetry)
            {
                try
                {
                    using var cts = new CancellationTokenSource(timeout.Value);
                    // The linked token fires when either the per-attempt timer or the caller's
                    // token does; the catch filter below tells them apart by checking only the
                    // caller's token.
                    using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cts.Token, cancellationToken);
                    // A new request message is built on every attempt because HttpClient refuses
                    // to send the same message twice.
                    var request = new HttpRequestMessage(HttpMethod.Get, address);
                    if (!string.IsNullOrEmpty(jid))
                    {
                        request.Headers.Add("jid", jid);
                    }
                    if (!string.IsNullOrEmpty(vwt))
                    {
                        request.Headers.Add("vwt", vwt);
                    }
                    request.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue()
                    {
                        NoCache = true
                    };
                    var response = await httpClient.SendAsync(request, linkedCts.Token);
                    // Turns any non-2xx status into HttpRequestException, which the handler below
                    // retries just like a network failure.
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsStringAsync();
                }
                catch (OperationCanceledException ex) when (!cancellationToken.IsCancellationRequested)
                {
                    // Timeouts retry without a pause; with maxRetry 3, the third timeout throws
                    // TimeoutException with the last cancellation as its inner exception.
                    if (++retryCount >= maxRetry)
                        throw new TimeoutException($"Get Request timed out after {retryCount} retries: {requestDescription}", ex);
                }
                catch (HttpRequestException ex)
                {
                    if (++retryCount >= maxRetry)
                        throw new HttpRequestException($"Get Request failed after {retryCount} retries: {requestDescription}", ex);
                    await Task.Delay(TimeSpan.FromSeconds(1)); // 等待 1 秒后重试
                }
            }

            // Reached only when maxRetry is zero or negative, because every failing attempt either
            // loops again or throws once retryCount reaches maxRetry.
            throw new Exception("Get Unexpected failure for " + requestDescription);
        }

        /// <summary>
        /// Post,Async.
        /// </summary>
        public static async Task<string> PostRequestAsync(string address, string content, string jid = null, string vwt = null, int maxRetry = 3, TimeSpan? timeout = null, CancellationToken cancellationToken = default, string requestDescription = "POST Request", string mediaType = "application/json")
        {
            timeout ??= TimeSpan.FromSeconds(30); // 默认超时时间为 30 秒
            int retryCount = 0;
            while (retryCount < maxRetry)
            {
                try
                {
                    using var cts = new CancellationTokenSource(timeout.Value);
                    using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cts.Token, cancellationToken);
                    // Same retry, timeout and header logic as the GET path, except that the body
                    // is sent as UTF-8 text with the given media type and is rebuilt on every
                    // attempt.
                    var request = new HttpRequestMessage(HttpMethod.Post, address)
                    {
                        Content = new StringContent(content, Encoding.UTF8, mediaType)
                    };
                    if (!string.IsNullOrEmpty(jid))
                    {
                        request.Headers.Add("jid", jid);
                    }
                    if (!string.IsNullOrEmpty(vwt))
                    {
                        request.Headers.Add("vwt", vwt);
                    }
                    request.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue()
                    {
                        NoCache = true
                    };
                    var response = await httpClient.SendAsync(request, linkedCts.Token);
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsStringAsync();
                }
                catch (OperationCanceledException ex) when (!cancellationToken.IsCancellationRequested)
                {
                    if (++retryCount >= maxRetry)
                        throw new TimeoutException($"Post Request timed out after {retryCount} retries: {requestDescription}", ex);
                }
                catch (HttpRequestException ex)
                {
                    if (++retryCount >= maxRetry)
                        throw new HttpRequestException($"Post Request failed after {retryCount} retries: {requestDescription}", ex);
                    await Task.Delay(TimeSpan.FromSeconds(1)); // 等待 1 秒后重试
                }
            }

            throw new Exception("Post Unexpected failure for " + requestDescription);
        }

    }

}
