/*
 * Holds the colour profiles declared for a document, keyed by name. Empty names and null profiles
 * are ignored, and a repeated name replaces the earlier profile.
 */
using ibex4.renderer;
using ibex4.constants;
using ibex4.collections;
using ibex4.exceptions;

namespace ibex4.formattingobjects {
	internal  class Declarations : FormattingObject
	{
		private GenericMap _colorProfiles = new GenericMap();
		
		public Declarations(RenderingContext rc) : base(rc) {}

		public void addColorProfile(string name, FOColorProfile profile)
		{
			if(name == null || name.Length == 0 || profile == null)
			{
				return;
			}
			_colorProfiles[name] = profile;
		}
	}
}
