/*
 * Bundles the padding, four border sides and two colours that many formatting objects share. Clone
 * gives the copy its own four BorderTraits, so editing a copied border leaves the original alone,
 * while padding is copied by value and the colours stay shared. setSource stamps the same collapse
 * source on every side.
 */
using System;
using ibex4.color;
using ibex4.constants;

namespace ibex4.logical
{
    /** Holds an object of traits which are applicable to many FO classes.
*/

    internal class Traits : ICloneable
    {
        public int padding_before;
        public int padding_after;
        public int padding_start;
        public int padding_end;
        public BorderTraits borderBefore = new BorderTraits();
        public BorderTraits borderAfter = new BorderTraits();
        public BorderTraits borderStart = new BorderTraits();
        public BorderTraits borderEnd = new BorderTraits();
        public FOColour backgroundColor;
        public FOColour color;

        /// <summary>
        /// Each border is cloned separately because MemberwiseClone alone would leave both Traits
        /// pointing at the same four BorderTraits objects.
        /// </summary>
        public object Clone()
        {
            Traits result = null;
            try
            {
                result = (Traits) base.MemberwiseClone();
                result.borderBefore = (BorderTraits) borderBefore.Clone();
                result.borderAfter = (BorderTraits) borderAfter.Clone();
                result.borderStart = (BorderTraits) borderStart.Clone();
                result.borderEnd = (BorderTraits) borderEnd.Clone();
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        public void setSource(border_collapsed_from s)
        {
            borderBefore.source = s;
            borderAfter.source = s;
            borderStart.source = s;
            borderEnd.source = s;
        }
    }
}
