using ibex4.collections;
using ibex4.interfaces;
using System;
using System.Collections;

namespace ibex4.formattingobjects.tables
{
	/// <summary>
	/// Light wrapper for GListBase, exposing it as an IReadOnlyList.
	/// </summary>
	internal class BodyListAdaptor  : IReadOnlyList, IEnumerable
	{
		/// <summary>
		/// May be null. size and empty then act as empty, subset and last_untyped return null, and
		/// getAtUntyped throws.
		/// </summary>
		private GListBase<FOTableBody> _list;
		
		public BodyListAdaptor( GListBase<FOTableBody> list )
		{
			_list = list;
		}
		
		public Object getAtUntyped( int index )
		{
			return _list[ index ];
		}		
		
		public bool empty()
		{
			return _list == null || _list.empty();
		}
		
		public int size()
		{
			if ( _list == null )
				return 0;
			return _list.size();
		}
		
		public IEnumerator GetEnumerator()
		{
			if ( _list != null ) 
				return _list.GetEnumerator();
			// With no list this returns an empty enumerator, matching size and empty.
			return new Object[ 0 ].GetEnumerator();
		}
		
		public IReadOnlyList subset( ibex4.collections.ListSelector selector )
		{
			if ( _list == null )
				return null;
			return _list.subset( selector );
		}

		public object last_untyped()
		{
			if ( _list == null )
				return null;
			return _list.last_untyped();
		}
	}
}
