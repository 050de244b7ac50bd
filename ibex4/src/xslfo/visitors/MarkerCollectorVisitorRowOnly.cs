/*
 * A visitor that gathers markers only from table rows, pushing each one onto the caller's list.
 * Other objects, and rows without a marker list, add nothing.
 */
using xslfo.logical;
using xslfo.collections;
using xslfo.formattingobjects;
using xslfo.interfaces;

namespace xslfo.visitors
{
	/// <summary>
	/// Summary description for MarkerCollectorVisitor.
	/// </summary>
	internal class MarkerCollectorVisitorRowOnly : IVisitor, IVisitRowsButDontEnterThem
	{
		private GenericList _collected = new GenericList();

		public MarkerCollectorVisitorRowOnly( GenericList collection )
		{
			this._collected = collection;
		}

		public void visit( ObjectWithAttributes target )
		{
			if( target != null )
			{
				if( target is FOTableRow )
				{
					GenericList ml = target.getMarkers();
					if( ml != null ) 
					{
						// Each entry is cast to FOMarkerBlock as the loop runs.
						foreach( FOMarkerBlock m in ml )
							_collected.push_back( m );
					}
				}
			}
		}
	}
}
