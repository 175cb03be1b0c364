/*
 * String helpers that pull values out of text by markers. SubString returns the text between
 * strFirst and the next strSecond. Its index output tells where a following search can resume, or
 * is -1 on a miss, so callers can loop. SubStringToEnd returns everything after a marker, and
 * SubStringByComma splits on commas.
 */
using System.Collections.Generic;
using System.Linq;

namespace RendaLia.Services
{
    class SubStringService
    {
        /// <summary>
        /// 解析字符串
        /// </summary>
        /// <param name="input">需要解析的字符串</param>
        /// <param name="strFirst">搜索的第一个字符串</param>
        /// <param name="strSecond">搜索的第二个字符串</param>
        /// <param name="index">可能下次查询的起始位置</param>
        /// <param name="startIndex">查询起始位置</param>
        /// <returns></returns>
        public static string SubString(string input, string strFirst, string strSecond, out int index, int startIndex=0)
        {
            index = startIndex;

            // A startIndex of -1, as returned by an earlier failed call, restarts the search at
            // position 0 instead of being passed to IndexOf.
            if (startIndex == -1)
                startIndex = 0;

            int startPos = -1;
            int endPos = -1;

            startPos = input.IndexOf(strFirst, startIndex);

            if (startPos != -1)
            {
                endPos = startPos + strFirst.Length;
                // strSecond is searched only after the end of strFirst, so "(a)(b)" with "(" and
                // ")" gives "a".
                endPos = input.IndexOf(strSecond, endPos);
            }

            if (startPos != -1 && endPos != -1)
            {
                string strResult = input.Substring(startPos + strFirst.Length, endPos - startPos - strFirst.Length);
                // Points just past strSecond. For example, "a[x]b" with "[" and "]"
                // gives "x" and sets index to 4.
                index = endPos + strSecond.Length;
                return strResult;
            }
            else
            {
                // No match: for example, "abc" with "[" and "]" returns an empty string and sets
                // index to -1.
                index = -1;
                return "";
            }
        }

        /// <summary>
        /// 解析字符串 字段值到结尾
        /// </summary>
        /// <param name="input">需要解析的字符串</param>
        /// <param name="strFirst">搜索的第一个字符串</param>
        /// <param name="index">可能下次查询的起始位置</param>
        /// <param name="startIndex">查询起始位置</param>
        /// <returns></returns>
        public static string SubStringToEnd(string input, string strFirst, out int index, int startIndex=0)
        {
            // Unlike SubString, a missed marker leaves index equal to startIndex rather than -1.
            // startIndex must lie within the input, because -1 is not mapped to 0 here.
            index = startIndex;

            int startPos = -1;
            int endPos = -1;

            startPos = input.IndexOf(strFirst, startIndex);
            endPos = input.Length - 1; //结尾
            
            if (startPos != -1 && endPos != -1)
            {
                // For "k=v1" with "k=", startPos 0 and endPos 3 give a length of 3 - 0 - 2 + 1 =
                // 2, so the result is "v1" and index becomes 4.
                string strResult = input.Substring(startPos + strFirst.Length, endPos - startPos - strFirst.Length + 1);
                index = endPos + 1;
                return strResult;
            }
            else
                return "";
        }

        /// <summary>
        /// 解析字符串按照逗号分割
        /// </summary>
        /// <param name="input">需要解析的字符串</param>
        /// <returns></returns>
        public static List<string> SubStringByComma(string input)
        {
            List<string> result = new List<string>();

            // Input must be non-null. An empty string yields an empty list instead of a list with
            // one empty entry.
            if (input == "")
            {
                return result;
            }
            else
            {
                // StringSplitOptions.None keeps empty pieces and nothing is trimmed, so "a,,b "
                // gives "a", "" and "b ".
                string[] inputs = input.Split(new[] { "," }, System.StringSplitOptions.None);
                result = inputs.ToList<string>();
                return result;
            }
        }
    }
}
