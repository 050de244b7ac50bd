using System;
using System.Text.RegularExpressions;

namespace ibex4.regularex {

    /// <summary>
    /// This class is a thin adapter around the .NET regular expression.
    /// </summary>
    internal class RegexWrapper : System.Object {

        /// <summary>
        /// Create a regular expression (from its pattern).
        /// </summary>
        /// <param name="pattern">The regular expression pattern.</param>
        /// <since>2015-05-15</since>
        public RegexWrapper(string pattern) {
            _pattern = pattern;
            // An invalid pattern throws here, so nothing is cached for it and the next call throws
            // again.
            _impl = new Regex(pattern);
        }

        /// <summary>
        /// Determines whether the passed string matches this regular expression.
        /// </summary>
        /// <param name="str">The string to be tested.</param>
        /// <returns>Whether that string matches this regular expression.</returns>
        /// <since>2015-05-15</since>
        public bool getIsMatch(string str) {
            return _impl.IsMatch(str);
        }

        /// <summary>
        /// Execute this regular expression.
        /// </summary>
        /// <param name="str">The search string.</param>
        /// <returns>The RegexResult containing the matching strings.</returns>
        /// <since>2015-05-15</since>
        public RegexResult execute(string str) {
            RegexResult answer = new RegexResult();

            // IsMatch runs first so that a string with no match returns a result whose matches
            // field was never assigned.
            if (!_impl.IsMatch(str)) {
                return answer;
            }

            MatchCollection m = _impl.Matches(str);
            if (m.Count < 1) {
                return answer;
            }

            // Each row holds one match; slot 0 is the whole match and later slots are the groups
            // in order, with unmatched groups as empty strings.
            answer.matches = new string[m.Count][];
            for (int i = 0; i < m.Count; i++) {
                Match m1 = m[i];
                answer.matches[i] = new string[m1.Groups.Count];
                for (int j = 0; j < m1.Groups.Count; j++) {
                    answer.matches[i][j] = m1.Groups[j].Value;
                }
            }
            return answer;
        }

        /// <summary>
        /// Divides a string into an array of substrings as delimited by the .NET regular expression.
        /// </summary>
        /// <param name="str">The string to split.</param>
        /// <param name="separators">The regular expression that describes the separator strings.</param>
        /// <returns>The array of substrings.</returns>
        /// <since>2015-05-15</since>
        public static string[] Split(string str, string separators) {
            // The separator pattern is compiled per call rather than taken from the factory cache.
            return Regex.Split(str, separators);
        }

        /// <summary>
        /// An empty array of strings.
        /// </summary>
        private static string[] EMPTY = new string[0];

        /// <summary>
        /// Regular expression that splits coordinates on commas, white space, or before a minus sign following a digit.
        /// </summary>
        private static Regex coordSplit = new Regex(@"(\s*,\s*)|(\s+)|((?<=[0-9])(?=-))",
                                                     RegexOptions.ExplicitCapture);

        /// <summary>
        /// Split with this regular expression.
        /// </summary>
        /// <param name="str">The string to split.</param>
        /// <returns>An array of the non-empty tokens.</returns>
        /// <since>2015-05-15</since>
        public static string[] getTokens(string str) {
            // The lookbehind and lookahead split "10-20" into "10" and "-20" without consuming the
            // minus sign, while "1e-5" and "-3" at the start stay whole.
            string[] strs = coordSplit.Split(str);
            if (strs == null) {
                return EMPTY;
            }
            
            // Split yields empty strings, for example for leading white space, so the non-empty
            // tokens are counted first to size the result exactly.
            int count = 0;
            foreach (string str1 in strs) {
                if (null != str1 && str1.Length > 0) {
                    count++;
                }
            }
            // A blank or all-separator input returns the shared empty array, so callers must not
            // write into the result.
            if (count == 0) {
                return EMPTY;
            }

            // Now fill in a shorter array
            string[] answer = new string[count];
            int i = 0;
            foreach (string str1 in strs) {
                if (null != str1 && str1.Length > 0) {
                    answer[i++] = str1;
                }
            }
            return answer;

        }

        /// <summary>
        /// Return an iterator for calling MatchIterator.
        /// </summary>
        /// <param name="str">The source string.</param>
        /// <returns>The iterator.</returns>
        /// <since>2015-05-15</since>
        public RegexMatchIterator getMatchIterator(string str) {
            // Each call starts a fresh iteration from the first match in the string.
            return new RegexMatchIterator(_impl, str);
        }

        /// <summary>
        /// Wraps a Regex.Split(...).
        /// </summary>
        /// <param name="str">The string to split.</param>
        /// <param name="regex_pattern">The regular expression that describes the separators.</param>
        /// <returns>The array of substrings.</returns>
        /// <since>2015-05-15</since>
        public static string[] SplitString(string str, string regex_pattern) {
            // The pattern is compiled on every call.
            Regex regex = new Regex(regex_pattern);
            string[] chipped = regex.Split(str);
            return chipped;
        }

        /// <summary>
        /// The pattern for the regular expression.
        /// </summary>
        private string _pattern;

        /// <summary>
        /// The Microsoft .NET regular expression.
        /// </summary>
        private Regex _impl;
    }
}
