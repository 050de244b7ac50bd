/*
 * Maps a property id that depends on the writing mode to its absolute id through per-mode lookup
 * arrays. lr-tb and rl-tb are handled, and any other writing mode passes the id through unchanged.
 */
namespace xslfo.utils
{
    using System;
    using torbera.logging;
    using xslfo.constants;

    internal class RelativeAttributeTranslator
    {
        private RelativeAttributeTranslator()
        {
        }

        /// <summary>
        /// The comparison is case-sensitive, and a null writingMode falls through to the
        /// pass-through branch.
        /// </summary>
        public static int findAbsoluteId(String writingMode, int id)
        {
            if ("lr-tb".Equals(writingMode))
            {
                return LeftToRightTopToBottomAttributeTranslator.findAbsoluteId(id);
            }
            else if ("rl-tb".Equals(writingMode))
            {
                return RightToLeftTopToBottomAttributeTranslator.findAbsoluteId(id);
            }
            else
                return id;
        }
    }

    internal class LeftToRightTopToBottomAttributeTranslator
    {
        private LeftToRightTopToBottomAttributeTranslator()
        {
        }

        public static int findAbsoluteId(int id)
        {
            // A table value of 0 means there is no mapping; it is logged as severe but still
            // returned, so callers receive 0. An id outside the array throws
            // IndexOutOfRangeException.
            int newId = Ids.lrtb[id];
            if (newId == 0)
            {
                Logger.getLogger().severe("No absolute id for property '" + Ids.names[id] + "'");
            }
            return newId;
        }
    }

    internal class RightToLeftTopToBottomAttributeTranslator
    {
        private RightToLeftTopToBottomAttributeTranslator()
        {
        }

        public static int findAbsoluteId(int id)
        {
            int newId = Ids.rltb[id];
            if (newId == 0)
            {
                Logger.getLogger().severe("No absolute id for property '" + Ids.names[id] + "'");
            }
            return newId;
        }
    }
}
