/*
 * Formatting-object node with no members of its own beyond construction.
 */
using ibex4.exceptions;
namespace ibex4.formattingobjects {
	internal  class IbexPropertiesCustomNode : FormattingObject
	{
		public IbexPropertiesCustomNode(ibex4.renderer.RenderingContext rc) : base(rc)
		{			
		}
	}
}
