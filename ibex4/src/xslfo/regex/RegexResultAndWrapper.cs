/*
 * Runs a .NET regular expression over a string and copies every match into a RegexResult as a
 * jagged string array, one row per match and one column per group. Callers then read results by
 * index without handling Match objects.
 */
namespace xslfo.regex
{
    using System;
    using System.Text.RegularExpressions;

    internal class RegexResult
    {
        public String[][] matches;

        /// <summary>
        /// Starts with zero rows, so a result that was never filled reports nomatch as true and
        /// matchCount as 0.
        /// </summary>
        public RegexResult()
        {
            matches = new String[0][];
        }

        public int matchCount()
        {
            return matches.GetLength(0);
        }

        public int groupCount(int match)
        {
            if (matches.GetLength(0) > match)
            {
                return matches[0].Length;
            }
            else
                return 0;
        }

        public bool nomatch()
        {
            return matches.GetLength(0) == 0;
        }

        /// <summary>
        /// Bounds-checked read: a match or group index outside the copied data returns null instead
        /// of throwing.
        /// </summary>
        public String value(int match, int group)
        {
            if (matches.GetLength(0) > match && matches[match].Length > group)
            {
                return matches[match][group];
            }
            else
                return null;
        }
    }

    internal class RegexWrapper
    {
        private String _pattern;
        private Regex _impl;

        public RegexWrapper(String pattern)
        {
            _pattern = pattern;
            _impl = new Regex(pattern);
        }

        public bool IsMatch(String str)
        {
            return _impl.IsMatch(str);
        }

        public RegexResult execute(String str)
        {
            RegexResult result = new RegexResult();
            // When IsMatch fails, the empty result is returned as it is.
            if (_impl.IsMatch(str))
            {
                MatchCollection rmatches = _impl.Matches(str);
                if (rmatches.Count > 0)
                {
                    result.matches = new String[rmatches.Count][];
                    for (int i=0; i < rmatches.Count; i++)
                    {
                        Match m = rmatches[i];

                        // Group 0 holds the whole match text, so each row has one more column than
                        // the pattern has capture groups. A group that took no part in the match
                        // reads as an empty string.
                        result.matches[i] = new String[m.Groups.Count];
                        for (int j = 0; j < m.Groups.Count; j++)
                        {
                            result.matches[i][j] = m.Groups[j].Value;
                        }
                    }
                }
            }
            return result;
        }

        public static String[] Split(String str, String separators)
        {
            return Regex.Split(str, separators);
        }
    }
}
