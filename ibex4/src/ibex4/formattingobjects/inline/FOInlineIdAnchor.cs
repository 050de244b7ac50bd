using ibex4.renderer;

namespace ibex4.formattingobjects.inline 
{
	/// <summary>
	/// Summary description for FOInlineIdAnchor.
	/// </summary>
	class FOInlineIdAnchor : FOInline
	{
		/// <summary>
		/// Empty inline that marks an id target position.
		/// </summary>
		public FOInlineIdAnchor(RenderingContext rc)
			: base(rc)
		{
		}
	}
}
