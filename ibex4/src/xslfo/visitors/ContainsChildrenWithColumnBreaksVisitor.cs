/*
 * A visitor whose result becomes true once any visited object has column-break-before set to
 * column. The result is never reset, so one instance answers for a single walk.
 */
using System;

using xslfo.logical;
using xslfo.collections;
using xslfo.constants;
using xslfo.interfaces;

namespace xslfo.visitors
{
	/// <summary>
	/// Summary description for ContainsChildrenWithColumnBreaksVisitor.
	/// </summary>
	internal class ContainsChildrenWithColumnBreaksVisitor : IVisitor
	{
		private bool _result;

		public void visit( ObjectWithAttributes target )
		{
			if( target == null )
				return;
			// Of a split object, only the leading part is checked.
			if( target.hasBeenSplit() )
				if (!target.isLeadingPart() ) return;

			string s = target.get( SpecificProperties.COLUMN_BREAK_BEFORE).getString( target );
			if( "column".Equals( s ) )
				_result = true;
		}

		public bool getResult()
		{
			return _result;
		}

	}
}
