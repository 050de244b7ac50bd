/*
 * Defines the tx:content-background-color property, a ColorTransparentInherit whose name comes
 * from one static method and whose initial value is set to transparent when initialise is called.
 */
using System;

using ibex4.properties.bases;
using ibex4.renderer;


using ibex4.utils.helpers;
using ibex4.constants;

// Automatically generated from property_template.cs.txt by redgen
namespace ibex4.properties.extensions
{
	internal class ContentBackgroundColor : ColorTransparentInherit {
		public ContentBackgroundColor (RenderingContext rc) : base (rc) {
		}
		public static String getPropertyName() {
			return "tx:content-background-color";
		}
		
		public override String getName() {
			return getPropertyName();
		}
		
		public override void initialise(RenderingContext rc) {
			setSpecified(rc,"transparent");
		}
	}
}
