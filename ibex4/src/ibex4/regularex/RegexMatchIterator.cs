using System.Text.RegularExpressions;

namespace ibex4.regularex {
    /// <summary>
    /// Matching iterator for .NET regular expression matching.
    /// </summary>
    internal class RegexMatchIterator {

        /// <summary>
        /// Create an iterator.
        /// </summary>
        /// <param name="impl">The regex.</param>
        /// <param name="str">The source string.</param>
        /// <since>2015-05-15</since>
        public RegexMatchIterator(Regex impl, string str) {
            _impl = impl;
            // The first match is found at once; an unsuccessful Match object still counts as the
            // current position.
            _match = _impl.Match(str);
        }

        /// <summary>
        /// More matches?
        /// </summary>
        /// <returns>True if not at end of iterations.</returns>
        /// <since>2015-05-15</since>
        public bool more() {
            // After the last match NextMatch returns an unsuccessful Match, so Success rather than
            // null ends the iteration.
            return null != _match && _match.Success;
        }

        /// <summary>
        /// Retrieve the current value.
        /// </summary>
        /// <returns>The value, or null if there is no match.</returns>
        /// <since>2015-05-15</since>
        public string getValue() {
            if (null == this._match) {
                return null;
            }
            // When there is no further match this returns an empty string, not null.
            return _match.Value;
        }

        /// <summary>
        /// Retrieve the current value.
        /// </summary>
        /// <returns>The value, or the default value if there is no match.</returns>
        /// <since>2015-05-15</since>
        public string getValue(string default_value) {
            if (null == _match) {
                return default_value;
            }
            // The default is used only when no match object exists; an unsuccessful match still
            // returns an empty string.
            return _match.Value;
        }

        /// <summary>
        /// Iterate over the matches.
        /// </summary>
        /// <since>2015-05-15</since>
        public void next() {
            if (null != this._match) {
                // Calling this after the end keeps returning unsuccessful matches and never
                // throws.
                _match = _match.NextMatch();
            }
        }

        /// <summary>
        /// Microsoft .NET regular expression.
        /// </summary>
        private Regex _impl;

        /// <summary>
        /// The .NET regular expression match.
        /// </summary>
        private Match _match;
    }
}
