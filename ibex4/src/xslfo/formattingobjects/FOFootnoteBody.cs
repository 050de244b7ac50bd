using xslfo.renderer;

namespace xslfo.formattingobjects
{
	/// <summary>
	/// Logical area representing the contents of a footnote.
	/// </summary>
	internal class FOFootnoteBody:CompositeBlockWhichIsNotTextContainer
	{
		/// <summary>
		/// A footnote body holds blocks only and never takes text directly.
		/// </summary>
		public FOFootnoteBody(RenderingContext rc):base(rc)
		{
		}

		/// <summary>
		/// Text has to go into a child block, never into the body itself.
		/// </summary>
		public override bool isTextDestination()
		{
			return false;
		}
	}
}
