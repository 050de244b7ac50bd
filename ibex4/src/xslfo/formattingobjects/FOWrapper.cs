using xslfo.logical;
using xslfo.renderer;

namespace xslfo.formattingobjects
{
	/// Defines a logical FO wrapper.
	internal class FOWrapper:ObjectWithAttributes
	{
		/// To create a new FOWrapper, a rendering context is required.
		public FOWrapper (RenderingContext rc):base(rc) {}

		/// <summary>
		/// A wrapper can hold text directly, unlike block-only containers.
		/// </summary>
		public override bool canContainCharacterData()
		{
			return true;
		}
	}
}
