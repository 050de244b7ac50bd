/*
 * Base for colour properties. setSpecified stores the raw text in the base and builds _color,
 * while initialise seeds the value from a fresh ColorProperty's string.
 */
using System;
using xslfo;
using xslfo.constants;
using xslfo.renderer;
using xslfo.utils;
using torbera.logging;
using xslfo.color;
using xslfo.properties.generated;

namespace xslfo.properties.bases
{
	/// <summary>
	/// Summary description for ColorInherit.
	/// </summary>
	internal abstract class ColorInherit : Property
	{
		public ColorInherit (RenderingContext rc) : base (rc)
		{
			_type = ePropertyType.color;
		}

		protected virtual bool allowTransparent()
		{
			return false;
		}
		
		
		public override void setSpecified(RenderingContext rc, String s)
		{
			setSpecifiedInBaseOnly (s);
			
			// Null or empty input gives transparent even when allowTransparent is false. An
			// explicit "transparent" in that case only logs a warning and leaves _color as it was.
			if (s == null || s.Length == 0) {
				_color = new FOColour("transparent");
			}
			else if (s.Equals("transparent"))
			{
				if (allowTransparent()) {
					_color = new FOColour("transparent");
				}
				else {
					Logger.getLogger().warning("The attribute " + getName()+ " cannot be 'transparent', is specified as <color> | inherit ");
				}
			}
			else {
				_color = ColorFactory.make(s);
			}
		}
		
		public override void initialise(RenderingContext rc)
		{
			Property p = null;
			p = new ColorProperty (rc);
			p.initialise(rc);
			setSpecified (rc, p.getString(null));
		}
	} // class ColorInherit
} // namespace xslfo.properties.bases
