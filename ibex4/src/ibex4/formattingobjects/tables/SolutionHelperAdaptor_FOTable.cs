/*
 * Adapts an FOTable to the table-splitting interface of SolutionHelperAdaptor, reading, counting
 * and removing the wrapped table's child elements through the table itself. During a split,
 * createObjectOfSameClass builds the head table and decides whether the header and footer go to
 * the head alone or are repeated in both parts. addChildElementToHeadElement then adds bodies to
 * that head. The postSplitProcessing helpers clear the head's bottom border and the remainder's
 * top border unless the table keeps them on split.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.layout;
using ibex4.renderer;
using ibex4.regions;

namespace ibex4.formattingobjects.tables
{
	internal abstract class SolutionHelperAdaptor_FOTable : SolutionHelperAdaptor
	{
		private FOTable _table;
		
		public SolutionHelperAdaptor_FOTable(FOTable block) : base( block )
		{
			_table = block;
		}

		public override bool empty()
		{
			return _table.empty();
		}
		
		protected void postSplitProcessing_removeAfterBorderFromHead( FOTable head )
		{
			if ( !head.getRetainAfterBorderOnSplit() )
				head.setBorder_SideWidth( border_side.bottom, 0 );
		}

		protected void postSplitProcessing_removeBeforeBorderFromRemainder()
		{
			if ( !_table.getRetainBeforeBorderOnSplit() )
				_table.setBorder_SideWidth( border_side.top, 0 );
		}			
		
		public override ObjectWithAttributes first()
		{
			if ( _table == null || _table.empty() )
				return null;
			return _table.first();
		}

		public override ObjectWithAttributes remove_first()
		{
			if ( _table == null || _table.empty() )
				return null;
			return _table.remove_first();
		}

		public override BlockLevelNode createObjectOfSameClass( RenderingContext rc )
		{
			// Only a FOTableWithFixedHeaders head gets header and footer handling; the cast of
			// _table below assumes the remainder is of that class too.
			FOTable head = _table.createObjectOfSameClass( rc );

			if ( head is FOTableWithFixedHeaders ) 
			{
				FOTableWithFixedHeaders headTable = ( FOTableWithFixedHeaders ) head;
				FOTableWithFixedHeaders remainderTable = ( FOTableWithFixedHeaders ) _table;

				FOTableHeader remainderHeader = _table.getHeader();
				
				// Multi-column regions repeat the header and footer in both parts.
				FORegion body = _table.getContainingRegion();
				FOTableFooter remainderFooter = _table.getFooter();

				// Repetition is needed when the document has bidi characters, the containing
				// region has more than one column, or the page master has several body regions.
				bool mustRepeat = rc.getBidiCharactersInDocument();
				if ( !mustRepeat && body != null && body.getColumnCount() > 1 )
					mustRepeat = true;	

				if ( !mustRepeat ) 
				{
					FOSimplePageMaster master = rc.getCurrentSimplePageMaster();
					if ( master.getHasMutipleBodyRegions() )
						mustRepeat = true;
				}

				if ( mustRepeat ) 
				{
					if ( remainderHeader != null ) 
					{
						FOTableHeader remainder = ( FOTableHeader ) remainderHeader.Clone();
							
						// The head takes the original header and the remainder a clone, so the two
						// parts never share one header object.
						headTable.setHeader( remainderHeader );
						remainderTable.setHeader( remainder );
					}

					if ( remainderFooter != null ) 
					{
						FOTableFooter remainder = ( FOTableFooter ) remainderFooter.Clone();

						headTable.setFooter( remainderFooter );
						remainderTable.setFooter( remainder );
					}					
				} 
				else 
				{
					// Otherwise the head alone is given the header and footer here, and the
					// remainder's own settings are not changed.
					headTable.setHeader( remainderHeader ).setFooter( remainderFooter );
				}
			}				
			return head;
		}

		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		{		
			// Any head that is not a table, or child that is not a body, is ignored without error.
			if ( !( head is FOTable ) || !( child is FOTableBody ) )
				return;
			
			FOTable headTable = ( FOTable ) head;
			headTable.addBody( ( FOTableBody ) child );
		}
		
		public override int getChildElementsSize()
		{
			return _table.size();
		}
		
		public override ObjectWithAttributes getChildElementAt( int index )
		{
			return _table.getAt( index );
		}		
		
		public override Solution getClassSpecificSolution()
		{
			return new TableSplittingSolution( _table );
		}

		public override bool childObjectsReplaceCurrentHeaderAndFooter()
		{
			return true;
		}		
	}
}
