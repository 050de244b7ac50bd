/*
 * Vertical background position. It turns the keywords top, center and bottom into the percentages
 * 0%, 50% and 100% before the normal length or percentage parse.
 */
using ibex4.constants;
using ibex4.collections;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class BackgroundPositionVertical : TranslatedLengthPercentage
    {
        /// <summary>
        /// Built once in the static constructor and shared by every subclass instance.
        /// </summary>
        static GenericMap _word_to_percentage_map;

        static BackgroundPositionVertical()
        {
            _word_to_percentage_map = new GenericMap();
            _word_to_percentage_map["top"] = "0%";
            _word_to_percentage_map["center"] = "50%";
            _word_to_percentage_map["bottom"] = "100%";
        }

        protected override GenericMap getMap()
        {
            return _word_to_percentage_map;
        }

        public BackgroundPositionVertical(RenderingContext rc) : base(rc)
        {
        }

        /// <summary>
        /// Sets what a percentage is measured against, in the same way as the horizontal variant.
        /// </summary>
        public BackgroundPositionVertical(RenderingContext rc, ePercentRefersTo refers) : base(rc)
        {
            setRefersTo(refers);
        }
    }
}
