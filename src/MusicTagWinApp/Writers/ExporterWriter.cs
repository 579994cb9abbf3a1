/*
 * Scores how alike two strings are, such as two tag names, and ignores ASCII letter case.
 * WriteParser computes an edit distance, with ConcatParser taking the cheapest of the three edits.
 * RemoveRules turns that distance into a 0 to 1 score. ViewRules also tries each piece of a second
 * string that lists several names separated by delimiters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MusicTagWinApp.Writers
{
    internal class ExporterWriter
    {
        private static int WriteParser(string source, string target)
        {
            int[,] distances;
            int sourceLength = source.Length;
            int targetLength = target.Length;
            // If one string is empty, the distance is the other string's length, and no table is
            // built.
            if (sourceLength == 0)
            {
                return targetLength;
            }
            if (targetLength == 0)
            {
                return sourceLength;
            }
            distances = new int[sourceLength + 1, targetLength + 1];
            int row = 0;
            for (; row <= sourceLength; row++)
            {
                distances[row, 0] = row;
            }
            int col = 0;
            for (; col <= targetLength; col++)
            {
                distances[0, col] = col;
            }
            row = 1;
            for (; row <= sourceLength; row++)
            {
                char sourceChar = source[row - 1];
                col = 1;
                for (; col <= targetLength; col++)
                {
                    char targetChar = target[col - 1];
                    int cost;
                    // Characters whose codes differ by exactly 32 count as equal, which covers
                    // ASCII case, for example 'a' (97) and 'A' (65).
                    if (sourceChar == targetChar || sourceChar == targetChar + 32 || sourceChar + 32 == targetChar)
                    {
                        cost = 0;
                    }
                    else
                    {
                        cost = 1;
                    }
                    // The cell takes the cheapest of a deletion, an insertion, or a substitution
                    // or match.
                    distances[row, col] = ConcatParser(distances[row - 1, col] + 1, distances[row, col - 1] + 1, distances[row - 1, col - 1] + cost);
                }
            }
            return distances[sourceLength, targetLength];
        }

        /// <summary>
        /// Returns the smallest of the three values. A tie with the third value returns the third.
        /// </summary>
        private static int ConcatParser(int idx_instance, int length_cont, int position_tag)
        {
            int min = idx_instance < length_cont ? idx_instance : length_cont;
            idx_instance = min;
            if (min >= position_tag)
            {
                return position_tag;
            }
            return idx_instance;
        }

        /// <summary>
        /// Returns 1 minus the distance divided by the longer length. For example, "abc" against
        /// "abd" has distance 1 and length 3, which gives about 0.667. Two empty strings give 0,
        /// not 1.
        /// </summary>
        public static float RemoveRules(string res, string pol)
        {
            int maxLength = Math.Max(res.Length, pol.Length);
            if (maxLength <= 0)
            {
                return 0f;
            }
            return 1f - (float)WriteParser(res, pol) / (float)maxLength;
        }

        public static float ViewRules(string param, string second)
        {
            float similarity = RemoveRules(param, second);
            // A score below 0.6 may come from a joined list of names, so the second string is
            // split on /, &, comma, the full-width comma and the ideographic comma.
            if (similarity < 0.6f)
            {
                try
                {
                    Regex separator = new Regex("[/&,]|，|、");
                    List<string> parts = separator.Split(second).ToList<string>();
                    if (parts.Count > 1)
                    {
                        // Blank pieces are dropped and the count is checked again, so "Adele/"
                        // becomes a single part and skips the per-part scoring.
                        parts.RemoveAll((string t) => string.IsNullOrWhiteSpace(t));
                        if (parts.Count > 1)
                        {
                            foreach (string part in parts)
                            {
                                // Each part's score is lowered by 0.01 so that a part match ranks
                                // just below a whole match. For example, "Adele" against
                                // "Adele/Sia" scores 1 - 4/9 ≈ 0.556 as a whole, and the part
                                // "Adele" gives 0.99.
                                similarity = Math.Max(RemoveRules(param, part) - 0.01f, similarity);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On an error, the message is logged and the whole-string score is returned
                    // unchanged.
                    Console.WriteLine("getSimilarityRadio error:" + ex.Message);
                }
            }
            return similarity;
        }
    }
}
