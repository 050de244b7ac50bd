using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    //This is here in order to deal with the 'force' precedence value, which the general integer can't do.
    internal abstract class PrecedenceBaseProperty : StringProperty
    {


        public PrecedenceBaseProperty(RenderingContext rc) : base(rc)
        {
            _type = ePropertyType.integer;
        }

        

        /// <summary>
        /// True only when the specified text is exactly 'force', which an integer cannot hold.
        /// </summary>
        public bool getIsForced()
        {
            string s = getSpecifiedWithUnits();
            return "force".Equals(s);
        }

        /// <summary>
        /// Adds nothing yet, so 'force' is kept as plain text by the base.
        /// </summary>
        public override void setSpecified(RenderingContext rc, string s)
        {
            base.setSpecified(rc, s);
         

        }
    }
}
