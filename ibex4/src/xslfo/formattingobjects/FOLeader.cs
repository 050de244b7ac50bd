using xslfo.interfaces;
using xslfo.renderer;

namespace xslfo.formattingobjects
{
	/// <summary>
	/// Defines a logical FO leader edge.
	/// </summary>
	internal class FOLeader:FOInline,IWordFactory_WordHasNoText,AnObjectWhichShouldBeEmpty
	{

		/// <summary>
		/// To create a new FOLeader element, a rendering context is required.
		/// </summary>
		public FOLeader(RenderingContext rc):base(rc)
		{}
		
		/// <summary>
		/// The leader's own attributes are copied to the word because the word carries no source
		/// content.
		/// </summary>
		public FOWord make(float fontSize,RenderingContext rc)
		{
			FOWordLeader wd = new FOWordLeader(rc,fontSize,rc.getCurrentPage());
			wd.appendAttributes(this);
			return wd;
		}
	}
}
