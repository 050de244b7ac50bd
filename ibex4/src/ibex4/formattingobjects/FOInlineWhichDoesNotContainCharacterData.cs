/*
 * Base for inline formatting objects that report they cannot hold character data, because
 * canContainCharacterData answers false.
 */
using ibex4.renderer;
using ibex4.formattingobjects.inline;

namespace ibex4.formattingobjects
{
	abstract class FOInlineWhichDoesNotContainCharacterData : FOInline
	{
		public FOInlineWhichDoesNotContainCharacterData(RenderingContext rc) : base(rc)
		{		}
		public virtual bool canContainCharacterData()
		{
			return false;
		}
	}
}
