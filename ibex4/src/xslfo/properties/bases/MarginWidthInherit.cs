using xslfo.constants;
using xslfo.renderer;

namespace xslfo.properties.bases
{
    /// <summary>
    /// Represent a property that is set via a string that can be either a length
    /// in mm, in, cm etc or a percentage 10%
    ///
    /// All bases have names that reflect the permissable values.
    /// </summary>
    internal abstract class MarginWidthInherit : LengthPercentageAutoInherit
    {
        /// <summary>
        ///  a percentage which refers to the width should be listed as width
        /// default is inherit.
        /// </summary>
        public MarginWidthInherit(RenderingContext rc) : base(rc)
        {
        }
    }
}
