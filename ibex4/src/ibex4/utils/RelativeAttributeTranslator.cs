using System;

using ibex4.constants;
using ibex4.logging;

namespace ibex4.utils {
    
    /// <summary>
    /// This class finds an absolute id for a relative id (e.g. left -> right).
    /// </summary>
    internal class RelativeAttributeTranslator {

        /// <summary>
        /// Not instantiable.
        /// </summary>
        private RelativeAttributeTranslator() {
        }

        /// <summary>
        /// Find an absolute id for a relative id (e.g. left -> right).  Always
        /// returns a value.
        /// </summary>
        /// <param name="writingMode">The writing mode ("lr-tb", "rl-tb").</param>
        /// <param name="id">The FO id.</param>
        /// <returns>A FO id.</returns>
        /// <since>2015-05-16</since>
        public static short findAbsoluteId(string writingMode, short id) {
            // Only the two writing modes checked here are translated; any other mode, including
            // null, returns the id unchanged.
            if ("lr-tb".Equals(writingMode)) {
                return LeftToRightTopToBottomAttributeTranslator.findAbsoluteId(id);
            } else if ("rl-tb".Equals(writingMode)) {
                return RightToLeftTopToBottomAttributeTranslator.findAbsoluteId(id);
            }
            return id;
        }
    }

    /// <summary>
    /// Left to right, top to bottom.
    /// </summary>
    internal class LeftToRightTopToBottomAttributeTranslator {

        /// <summary>
        /// Not instantiable.
        /// </summary>
        private LeftToRightTopToBottomAttributeTranslator() {
        }

        /// <summary>
        /// Find an absolute id for a relative id (e.g. left -> right).
        /// </summary>
        /// <param name="id">The FO id.</param>
        /// <returns>A FO id.</returns>
        /// <since>2015-05-16</since>
        public static short findAbsoluteId(short id) {
            // A table value of zero means that no absolute id exists; it is logged and still
            // returned, so callers receive zero.
            short answer = Ids.lrtb[id];
	        // The id must lie within the table bounds, otherwise the lookup throws rather than
	        // logging.
	        if (0 == answer) {
                Logger.getLogger().severe("No absolute id for property '"+Ids.names[id]+"'");
	        }
            return answer;
        }
    }

    /// <summary>
    /// Right to left, top to bottom.
    /// </summary>
    internal class RightToLeftTopToBottomAttributeTranslator {

        /// <summary>
        /// Not instantiable.
        /// </summary>
        private RightToLeftTopToBottomAttributeTranslator() {
        }

        /// <summary>
        /// Find an absolute id for a relative id (e.g. left -> right).
        /// </summary>
        /// <param name="id">The FO id.</param>
        /// <returns>A FO id.</returns>
        /// <since>2015-05-16</since>
        public static short findAbsoluteId(short id) {
            // Same rule as the left-to-right table: zero is logged as missing and then returned.
            short answer = Ids.rltb[id];
	        if (0 == answer) {
                Logger.getLogger().severe("No absolute id for property '"+Ids.names[id]+"'");
	        }
            return answer;
        }
    }
}
