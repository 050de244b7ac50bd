/*
 * Integer slot codes: BEFORE, AFTER, START and END index 0 to 3 under COUNT 4, while bodies and
 * extensions take negative codes.
 */
namespace ibex4.formattingobjects {
    internal class RegionIndex {
        public const int BODIES = -1;
        public const int EXTENSION_START = -2;
        public const int EXTENSION_END = -3;
        public const int BEFORE = 0;
        public const int AFTER = 1;
        public const int START = 2;
        public const int END = 3;
        public const int COUNT = 4;
        private RegionIndex()
        {
        }
    }
}
