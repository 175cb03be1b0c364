using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Reads a web page (the WeChat login page) and the images it shows.
    /// </summary>
    public static class HtmlHelper
    {
        /// <summary>
        /// The page at url, or "" when it cannot be had (the app's HttpHelper.Get).
        /// </summary>
        public static string DownloadHtml(string url)
        {
            return IxvoVo.HttpHelper.Get(url, contentType: "text/html");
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
