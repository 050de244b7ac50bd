/*
 * A visitor that appends each visited object's markers to a list owned by the caller, so results
 * build up across visits.
 */
using xslfo.logical;
using xslfo.collections;
using xslfo.interfaces;

namespace xslfo.visitors
{
	/// <summary>
	/// Summary description for MarkerCollectorVisitor.
	/// </summary>
	internal class MarkerCollectorVisitor : IVisitor
	{
		private GenericList _collected = new GenericList();

		public MarkerCollectorVisitor( GenericList collection )
		{
			// Replaces the list created by the field initializer.
			this._collected = collection;
		}

		public void visit( ObjectWithAttributes target )
		{
			if( target != null )
				_collected.add_range( target.getMarkers() );
		}
	}
}
