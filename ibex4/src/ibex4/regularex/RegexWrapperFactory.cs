namespace ibex4.regularex {
    /// <summary>
    /// Retrieve or creates a regular expression.
    /// </summary>
    internal class RegexWrapperFactory {

        /// <summary>
        /// Create a regular expression, or return one if it has already been created.
        /// </summary>
        /// <param name="pattern">The regular expression.</param>
        /// <returns>The RegexWrapper that was constructed.</returns>
        /// <since>2015-05-15</since>
        public RegexWrapper make(string pattern) {
            // The cache never evicts, so each distinct pattern keeps its compiled wrapper for the
            // life of this factory.
            RegexWrapper answer = null;
            // A pattern is compiled only once; later calls with the same pattern return the same
            // wrapper instance.
            if (_patterns.ContainsKey(pattern)) {
                answer = (RegexWrapper) _patterns.getObject(pattern);
            } else {
                answer = new RegexWrapper(pattern);
                _patterns.setObject((object)pattern, (object)answer);
            }
            return answer;
        }

        /// <summary>
        /// Map the regular expression pattern to the wrapper.
        /// </summary>
        private ibex4.collections.GenericMap _patterns = new ibex4.collections.GenericMap();
    }
}
