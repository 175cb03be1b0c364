/*
 * Finds listed words in text by matching longest words first, using a character trie made of
 * nested Hashtables. InitHashSet adds trimmed words to a static set, and later calls add to it;
 * initWordsLib must run afterwards to rebuild the trie from that set before getAllSW is used.
 * getAllSW scans the input left to right; at each position GetSWIndex walks the trie, and a match
 * is recorded and skipped over, so matches never overlap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NorriNor.Helpers
{
    public class SensitiveWordsHelper
    {
        private static HashSet<string> words = new HashSet<string>();

        /// <summary>
        /// Splits on one separator character; duplicates collapse in the set, and an empty piece
        /// adds an empty word, which adds no node to the trie.
        /// </summary>
        public static void InitHashSet(string input, char splitchar)
        {
            string[] wordsTemp = input.Split(splitchar);
            foreach (var temp in wordsTemp)
            {
                words.Add(temp.Trim());
            }
        }

        private static Hashtable wordsLib;

        /// <summary>
        /// Each trie node maps a one-character string to its child node and holds an "isEnd" flag
        /// of 0 or 1; being five characters long, the key cannot clash with a child key. For
        /// example, "ab" and "abc" give root→a(0)→b(1)→c(1).
        /// </summary>
        public static void initWordsLib()
        {
            // The single word "的" is removed before the build, so it is never matched on its own.
            if (words.Contains("的"))
            {
                words.Remove("的");
            }
            wordsLib = new Hashtable(words.Count);

            Hashtable tempHashtable = wordsLib;

            foreach (string str in words)
            {
                for (int j = 0; j < str.Length; j++)
                {
                    string temp = str[j].ToString();

                    if (tempHashtable.ContainsKey(temp))
                    {
                        tempHashtable = (Hashtable)tempHashtable[temp];
                    }
                    else
                    {
                        Hashtable hashtable = new Hashtable();
                        hashtable.Add("isEnd", 0);

                        tempHashtable.Add(temp, hashtable);

                        tempHashtable = hashtable;
                    }
                    if (j == str.Length - 1)
                    {
                        if (tempHashtable.ContainsKey("isEnd"))
                        {
                            tempHashtable["isEnd"] = 1;
                        }
                        else
                        {
                            tempHashtable.Add("isEnd", 1);
                        }
                    }
                }

                // Each word's walk starts again from the root.
                tempHashtable = wordsLib;
            }
        }

        /// <summary>
        /// For example, with words "ab" and "abc", input "xabcd" yields "abc": the scan finds
        /// length 3 at index 1, and the next search starts at index 4.
        /// </summary>
        public static List<string> getAllSW(string input)
        {
            List<string> matchedWords = new List<string>();
            for (int i = 0; i < input.Length; i++)
            {
                int length = GetSWIndex(input, i);

                if (length > 0)
                {
                    matchedWords.Add(input.Substring(i, length));

                    i = i + length - 1;
                }
            }

            return matchedWords;
        }

        /// <summary>
        /// Returns 0 when no word ends on the walked path. Otherwise it returns the length of the
        /// longest word that ends on the walked path.
        /// </summary>
        private static int GetSWIndex(string input, int startIndex)
        {
            bool isContainSW = false;
            int matchWordLength = 0;
            int endWordLength = 0;

            Hashtable tempHashtable = wordsLib;

            // The walk goes past an end node to look for longer words and stops at the first
            // character with no child.
            for (int i = startIndex; i < input.Length; i++)
            {
                string temp = input[i].ToString();

                object obj = tempHashtable[temp];

                if (obj == null)
                    break;

                matchWordLength++;

                tempHashtable = (Hashtable)obj;

                if ((int)tempHashtable["isEnd"] == 1)
                {
                    isContainSW = true;
                    endWordLength = matchWordLength;
                }
            }

            if (!isContainSW)
                matchWordLength = 0;

            return endWordLength;
        }
    }
}
