/*
 * Length or percentage property that first looks up the value in a keyword-to-percentage map
 * supplied by a subclass, then hands the result to the normal parse.
 */
using ibex4.constants;
using ibex4.collections;
using ibex4.renderer;


namespace ibex4.properties.bases
{
    //See http://www.w3.org/TR/xsl/#bg-position. Values are <background-position-horizontal><background-position-vertical>?

    internal abstract class TranslatedLengthPercentage : LengthPercentage
    {

        /// <summary>
        /// Each subclass returns its own shared map.
        /// </summary>
        protected abstract GenericMap getMap();

        public TranslatedLengthPercentage(RenderingContext rc) : base(rc)
        {

        }


        public override void setSpecified(RenderingContext rc, string s)
        {
            GenericMap m = getMap();
            string t = m.getString(s);
            // A value found in the map is replaced. For example, "center" becomes "50%". Values
            // not in the map, such as "12pt", pass through unchanged.
            if (t != null)
            {
                base.setSpecified(rc, t);
                return;
            }

            base.setSpecified(rc, s);
        }

    }
}
