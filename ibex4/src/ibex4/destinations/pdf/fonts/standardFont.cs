/*
 * Wraps a logical standard font as a PDF Type 1 font, storing its base font name once at
 * construction and returning it on request.
 */
using ibex4.collections;
using ibex4.exceptions;
using ibex4.fonts.generated;
using ibex4.renderer;

namespace ibex4.destinations.pdf.fonts
{
	internal class StandardFont : Type1FontBase
	{
		string _baseFont;
        public StandardFont(LogicalStandardFont logical)
            : base(logical)
		{
            _baseFont = logical.getBaseFont();
        }
        
		public override string getBaseFont()
		{
			return _baseFont;
		}
	}
}
