/*
 * String helpers that pull ASCII digits out of mixed text, test whether a string is made only of
 * digits, and read key-separator-value pairs from space-separated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorriNor.Helpers
{
    public class StrHelper
    {
        /// <summary>
        /// This function used to extract numbers from strings that contain a mix of numbers and non-numbers
        /// </summary>
        /// <param name="str">to be processed string</param>
        public static string GetNumber(string str)
        {
            string NewString = "";
            foreach (char C in str)
            {
                // ':' is the character right after '9', so this keeps only '0' through '9'. For
                // example, "a1b-2c3" gives "123".
                if ((C >= '0' && C < ':'))
                {
                    NewString += C.ToString();
                }
                else
                {
                    continue;
                }
            }
            return NewString;

        }
        public static bool isNumberic(string str)
        {
            // Null or empty gives false. char.IsDigit also accepts non-ASCII Unicode decimal
            // digits, so this check is wider than the ASCII filter in GetNumber.
            if (string.IsNullOrEmpty(str))
                return false;
            foreach (char c in str)
            {
                // 检查每个字符是否为数字字符
                if (!char.IsDigit(c))
                {
                    return false;
                }
            }

            return true;
        }
        public static string GetValue(string sourceStr, string str, string splitStr, int resIndex = 0)
        {
            var resList = new List<string>();
            string resdata;
            string copyStr = sourceStr.Clone().ToString();
            // Pairs are searched per space-separated token, so a value never spans a space and the
            // break in the inner loop is never reached.
            string[] fu_temp = copyStr.Split(' ');
            foreach (var f in fu_temp)
            {
                string res_str = "";
                if (f.Contains(str) && f.Contains(splitStr))
                {
                    int k = 0;
                    // IndexOf takes the first match anywhere in the token, so key "a" also matches
                    // inside "ba=5". k ends on the key's last character, and the separator must
                    // sit right after it. Because the separator is compared as a single character,
                    // only a one-character splitStr can ever match.
                    k = f.IndexOf(str);
                    k = k + str.Length - 1;
                    if (k + 1 < f.Length && f[k + 1].ToString() == splitStr)
                    {
                        k = k + 2;
                        for (int m = k; m < f.Length; m++)
                        {
                            if (f[m].ToString() != " ")
                            {
                                res_str += f[m].ToString();
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (!string.IsNullOrEmpty(res_str))
                        {
                            resList.Add(res_str);
                        }
                    }
                    else
                    {
                        res_str = "";
                    }
                }
                else
                {
                    res_str = "";
                }
            }
            // Example: source "a=1 b=2 a=3", key "a" and separator "=" give the list ["1","3"].
            // resIndex 0 returns "1", 1 returns "3", and 5 falls back to "1". With no match the
            // result is null, and a negative index throws from the list indexer.
            if (resIndex == 0)
            {
                return resList.Select(o => o).FirstOrDefault(o => !string.IsNullOrEmpty(o));
            }
            else
            {
                if (resIndex > resList.Count - 1)
                {
                    return resList.Select(o => o).FirstOrDefault(o => !string.IsNullOrEmpty(o));
                }
                else
                {
                    return resList[resIndex];
                }
            }
        }
    }
}
