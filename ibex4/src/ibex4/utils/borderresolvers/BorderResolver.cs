/*
 * Abstract base for table border resolvers, whose subclasses implement init, which takes a
 * rendering context and a table, and a parameterless resolve.
 */
using ibex4.renderer;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;


namespace ibex4.utils.borderresolvers
{
	abstract class BorderResolver
	{
		public abstract void  resolve();
		
		protected RenderingContext _rc;
		
		protected FOTable _table;
		
		public abstract void  init(RenderingContext rc, FOTable table);
	}
}
