/*
 * Masks listed words in user text: GetWords loads the word list from a Resources text asset once
 * and caches it statically, then ReplaceProhibiteWords replaces each case-insensitive occurrence
 * with the mask repeated once per character.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    /// <summary>
    /// 금칙어 필터: 사용자가 쓴 글(영웅 도감 의견 등)에서 금칙어를 찾아 한 글자씩 가린다.
    /// <para>금칙어 목록은 Resources 의 "Common/ProhibiteWords" 텍스트(한 줄에 한 단어)에서 처음 쓸 때 읽는다.</para>
    /// </summary>
    public static class NiceWordFilter
    {
        private static List<string> words;

        /// <summary>
        /// Words apply in list order, so with "ab" listed before "abc" and mask "*", "abcd" becomes
        /// "**cd" and "abc" no longer matches.
        /// </summary>
        public static string ReplaceProhibiteWords(string text, string mask)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            foreach (string word in GetWords())
            {
                int index = text.IndexOf(word, StringComparison.OrdinalIgnoreCase);
                while (index >= 0)
                {
                    string masked = string.Empty;
                    for (int i = 0; i < word.Length; i++)
                    {
                        masked += mask;
                    }
                    text = text.Substring(0, index) + masked + text.Substring(index + word.Length);
                    // Searching resumes past the inserted mask, so mask text is never rescanned
                    // for this word.
                    index = text.IndexOf(word, index + masked.Length, StringComparison.OrdinalIgnoreCase);
                }
            }
            return text;
        }

        private static List<string> GetWords()
        {
            // A missing asset still leaves an empty, non-null list, so loading is not retried and
            // nothing is masked.
            if (words == null)
            {
                words = new List<string>();
                TextAsset textAsset = Resources.Load("Common/ProhibiteWords", typeof(TextAsset)) as TextAsset;
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    foreach (string line in textAsset.text.Split('\n'))
                    {
                        // Trim also drops the carriage return left by Windows line endings.
                        string word = line.Trim();
                        if (word.Length > 0)
                        {
                            words.Add(word);
                        }
                    }
                }
            }
            return words;
        }
    }
}
