/*
 * Holds a minimum, optimum and maximum integer length that can be set, added together, reduced and
 * put back into order.
 */
namespace xslfo.utils {
    using System;

    /// <summary>
    /// Used to encapsulate the space specifiers.
    /// </summary>
    class RangeSpecifier {
        private int _minimum;
        private int _maximum;
        private int _optimum;

        public int getMinimum() {
            return _minimum;
        }

        public int getMaximum() {
            return _maximum;
        }

        public int getOptimum() {
            return _optimum;
        }

        public void set(int min, int opt, int max) {
            _minimum = min;
            _optimum = opt;
            _maximum = max;
        }

        public void set(int all) {
            _minimum = all;
            _optimum = all;
            _maximum = all;
        }

        /// <summary>
        /// Only the optimum is reduced, and it is clamped at zero; the minimum and maximum are
        /// unchanged. For example, optimum 5 minus 8 gives 0.
        /// </summary>
        public void subtract(int value) {
            _optimum -= value;
            _optimum = System.Math.Max(0, _optimum);
        }

        /// <summary>
        /// Adds each bound of rhs into this instance and returns this instance for chaining.
        /// </summary>
        public RangeSpecifier add(RangeSpecifier rhs) {
            _optimum += rhs._optimum;
            _maximum += rhs._maximum;
            _minimum += rhs._minimum;
            return this;
        }

        /// <summary>
        /// Normalises the range so that min &lt;= opt
        /// min &lt;= max and opt &lt;= max
        /// </summary>
        public void normalise() {
            // Example: min 10, opt 6, max 4 becomes opt 10 and then max 10. The optimum is raised
            // before the last test, so the maximum ends up at least as large as the raised
            // optimum.
            if ((_minimum > _optimum)) {
                _optimum = _minimum;
            }
            if ((_minimum > _maximum)) {
                _maximum = _minimum;
            }
            if ((_optimum > _maximum)) {
                _maximum = _optimum;
            }
        }
    }
}
