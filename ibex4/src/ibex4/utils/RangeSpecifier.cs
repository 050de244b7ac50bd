/*
 * Holds a minimum, an optimum and a maximum length. set fills them, and add sums another range
 * into this one value by value and returns this for chaining. subtract lowers only the optimum and
 * clamps it at zero. normalise raises the optimum and then the maximum so that min <= opt <= max.
 */
using System;

namespace ibex4.utils {
    internal class RangeSpecifier
    {
        int _minimum;
        int _maximum ;
        int _optimum ;

        public int getMinimum() { return _minimum; }
        public int getMaximum() { return _maximum; }
        public int getOptimum() { return _optimum; }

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

        public void subtract(int value) {
            _optimum -= value;
            _optimum = System.Math.Max(0, _optimum);
        }

        public RangeSpecifier add(RangeSpecifier rhs) {
            _optimum += rhs._optimum;
            _maximum += rhs._maximum;
            _minimum += rhs._minimum;
            return this;
        }

        /// <summary>
        /// Example: min 10, opt 4 and max 6 become 10, 10 and 10.
        /// </summary>
        public void normalise() {
            if (_minimum > _optimum)
                _optimum = _minimum;
            if (_minimum > _maximum)
                _maximum = _minimum;
            if (_optimum > _maximum)
                _maximum = _optimum;
        }

    }

}
