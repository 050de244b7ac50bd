using xslfo.renderer;

namespace xslfo.formattingobjects
{
	/// <summary>
	/// Non-empty placeholder text lets the base text checks treat these inlines as having content
	/// even though they hold no character data.
	/// </summary>
	abstract class FOInlineWhichDoesNotContainCharacterData : FOInline
	{
		public FOInlineWhichDoesNotContainCharacterData(RenderingContext rc) : base(rc,"xxx")
		{		}
		public override bool canContainCharacterData()
		{
			return false;
		}
	}
}
