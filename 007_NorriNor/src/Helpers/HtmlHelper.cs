using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using MToolkit.Log;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Reads a web page (the WeChat login page) and the images it shows.
    /// </summary>
    public static class HtmlHelper
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// The page at url, or "" when it cannot be had.
        /// </summary>
        public static string DownloadHtml(string url)
        {
            try
            {
                return client.GetStringAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                LogHelper.LogError("DownloadHtml " + url + ": " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// The src of every img tag of html, in order.
        /// </summary>
        public static List<string> GetHtmlImageUrlList(string html)
        {
            var urls = new List<string>();
            foreach (Match match in Regex.Matches(html ?? "", @"<img\b[^>]*?\bsrc\s*=\s*[""']?([^""'\s>]+)", RegexOptions.IgnoreCase))
            {
                urls.Add(match.Groups[1].Value);
            }
            return urls;
        }
    }
}
