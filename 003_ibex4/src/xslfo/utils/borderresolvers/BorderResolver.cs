using xslfo.renderer;
using xslfo.constants;
using xslfo.formattingobjects;


namespace xslfo.utils.borderresolvers
{
	/// <summary>
	/// Implementations receive the table through init before resolve is called, and resolve then
	/// works on that table's borders.
	/// </summary>
	abstract class BorderResolver
	{
		public abstract void  resolve();
		
		protected RenderingContext _rc;
		
		protected FOTable _table;
		
		public abstract void  init(RenderingContext rc, FOTable table);
	}
}
