using xslfo.constants;
using xslfo.logical;
using xslfo.formattingobjects;
using xslfo.interfaces;
using torbera.logging;

namespace xslfo.utils
{
    using System;

    internal class OrientationHelper
    {
        /// <summary>
        /// This class isnt instantiated
        /// probably better some sort of namespace here but C# namespace don't like being split across files
        /// </summary>
        private OrientationHelper()
        {
        }

        /// <summary>
        /// Any value not listed, including zero, maps to 0 degrees.
        /// </summary>
        public static int translate(eReferenceOrientation ori)
        {
            eReferenceOrientation ref_orientation = ori;
            switch (ref_orientation)
            {
                case eReferenceOrientation.ninety:
                    return 90;
                case eReferenceOrientation.one_eighty:
                    return 180;
                case eReferenceOrientation.two_seventy:
                    return 270;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Only these exact strings match, and negative angles map to their positive equivalent
        /// (-90 gives 270). Anything else, such as "+90", " 90", "45" or null, logs a warning and
        /// gives zero.
        /// </summary>
        public static eReferenceOrientation translate(string s)
        {
            if (("0").Equals(s))
            {
                return eReferenceOrientation.zero;
            }
            else if (("90").Equals(s))
            {
                return eReferenceOrientation.ninety;
            }
            else if (("180").Equals(s))
            {
                return eReferenceOrientation.one_eighty;
            }
            else if (("270").Equals(s))
            {
                return eReferenceOrientation.two_seventy;
            }
            else if (("-90").Equals(s))
            {
                return eReferenceOrientation.two_seventy;
            }
            else if (("-180").Equals(s))
            {
                return eReferenceOrientation.one_eighty;
            }
            else if (("-270").Equals(s))
            {
                return eReferenceOrientation.ninety;
            }

            Logger.getLogger().warning("reference-orientation cannot have value '" + s + "', using '0'");
            return eReferenceOrientation.zero;
        }

        public static bool isHorizontal(eReferenceOrientation e)
        {
            // 0 and 180 share the horizontal axis; 90 and 270 are vertical.
            return e == eReferenceOrientation.zero || e == eReferenceOrientation.one_eighty;
        }

        public static bool isDifferent(eReferenceOrientation row, eReferenceOrientation cell)
        {
        	// True only when one orientation is horizontal and the other vertical, so 90 against
        	// 270 is not different.
        	return !(isHorizontal(row) == isHorizontal(cell));
        }

        public static bool isDifferent(ObjectWithAttributes row, ObjectWithAttributes cell)
        {
            return isDifferent(row.traits_orientation, cell.traits_orientation);
        }

        /// <summary>
        /// Only reference areas at 180 or 270 need a second pass; 90 does not.
        /// </summary>
        public static bool needsTwoPassLayout(ObjectWithAttributes block, eReferenceOrientation e)
        {
            if ((block is AReferenceArea))
            {
                if (e == eReferenceOrientation.one_eighty || e == eReferenceOrientation.two_seventy)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool needsTwoPassLayout(ObjectWithAttributes owa)
        {
            return needsTwoPassLayout(owa, owa.traits_orientation);
        }

        public static bool isHorizontal(ObjectWithAttributes owa)
        {
            return isHorizontal(owa.traits_orientation);
        }

        public static bool isVertical(eReferenceOrientation e)
        {
            return !(isHorizontal(e));
        }

        public static bool areParallel(ObjectWithAttributes o1, ObjectWithAttributes o2)
        {
            // A null argument gives false rather than an exception.
            if (o1 == null || o2 == null)
            {
                return false;
            }
            return areParallel(o1.traits_orientation, o2.traits_orientation);
        }

        public static bool areParallel(eReferenceOrientation e1, eReferenceOrientation e2)
        {
            // Parallel when the raw enum values are equal or differ by exactly 180, regardless of
            // argument order.
            int max = System.Math.Max((int)e1, (int)e2);
            int min = System.Math.Min((int)e1, (int)e2);
            int diff = max - min;
            if (diff == 0 || diff == 180)
            {
                return true;
            }
            return false;
        }

        public static eReferenceOrientation rotation(ObjectWithAttributes first, ObjectWithAttributes second)
        {
            return rotation(first.traits_orientation, second.traits_orientation);
        }

        public static eReferenceOrientation rotation(eReferenceOrientation first, eReferenceOrientation second)
        {
            int one = translate(first);
            int two = translate(second);
            // The difference is brought into 0..359, which gives the turn from first to second.
            // For example, 270 to 90 gives -180, which becomes 180, and 90 to 0 gives -90, which
            // becomes 270.
            int difference = two - one;
            if (difference < 0)
            {
                difference = difference + 360;
            }
            if (difference == 90)
            {
                return eReferenceOrientation.ninety;
            }
            else if (difference == 180)
            {
                return eReferenceOrientation.one_eighty;
            }
            else if (difference == 270)
            {
                return eReferenceOrientation.two_seventy;
            }
            return eReferenceOrientation.zero;
        }
    } // end of class OrientationHelper
}
