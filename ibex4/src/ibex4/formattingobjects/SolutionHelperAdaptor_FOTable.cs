/*
 * Adapts a table to the generic splitting helper. Emptiness is judged by the row count across all
 * bodies, and the child operations take bodies from the table's children. A split head is a copy
 * of the table made without children, which then receives bodies through addBody. The two
 * post-split helpers zero the head's after border and the remainder's before border unless the
 * table says to retain them.
 */
namespace ibex4.formattingobjects
{
	/// <summary>
	/// Adapts an fo:table to the generic splitting solution helper.
	/// </summary>
	abstract internal class SolutionHelperAdaptor_FOTable : ibex4.layout.SolutionHelperAdaptor
	{
		private FOTable _table;

		public SolutionHelperAdaptor_FOTable(FOTable block) : base(block)
		{
			_table = block;
		}

		public override bool empty()
		{
			// A table whose bodies hold no rows counts as empty even when bodies exist.
			return _table.getRowCountInAllBodies() == 0;
		}

		protected void postSplitProcessing_removeAfterBorderFromHead(FOTable head)
		{
			if (!head.getRetainAfterBorderOnSplit())
			{
				head.setBorder_SideWidth(ibex4.constants.border_side.after, 0);
			}
		}

		protected void postSplitProcessing_removeBeforeBorderFromRemainder()
		{
			if (!_table.getRetainBeforeBorderOnSplit())
			{
				_table.setBorder_SideWidth(ibex4.constants.border_side.before, 0);
			}
		}

		public override ibex4.logical.ObjectWithAttributes first()
		{
			if (_table == null || _table.empty())
			{
				return null;
			}
			return _table.first();
		}

		public override ibex4.logical.ObjectWithAttributes remove_first()
		{
			if (_table == null || _table.empty())
			{
				return null;
			}
			return (ibex4.logical.ObjectWithAttributes)_table.getChildren().remove_first();
		}

		public override BlockLevelNode createObjectOfSameClass()
		{
			// copy the table without its children
			_table.setCloneChildren(false);
			// Child cloning is switched off only around this call, so the copy starts with no
			// bodies.
			FOTable newTable = (FOTable)_table.Clone();
			// Both tables get the flag back so that later clones copy their children again.
			_table.setCloneChildren(true);
			newTable.setCloneChildren(true);

			if (newTable is FOTableWithFixedHeaders)
			{
				FOTableWithFixedHeaders fixedTable = (FOTableWithFixedHeaders)_table;
				FOTableHeader header = _table.getHeader();
				ibex4.regions.FORegion region = _table.getContainingRegion();
				FOTableFooter footer = _table.getFooter();

				// in multi-column regions the header and footer are copied
				if (region != null && region.getColumnCount() > 1)
				{
					// This runs only when the containing region has more than one column; a null
					// region skips it.
					if (header != null)
					{
						FOTableHeader headerCopy = (FOTableHeader)header.Clone();
						fixedTable.setHeader(headerCopy);
					}
					if (footer != null)
					{
						FOTableFooter footerCopy = (FOTableFooter)footer.Clone();
						fixedTable.setFooter(footerCopy);
					}
				}
			}
			return newTable;
		}

		public override void addChildElementToHeadElement(BlockLevelNode head, ibex4.logical.ObjectWithAttributes child)
		{
			if (!(head is FOTable) || !(child is FOTableBody))
			{
				return;
			}
			FOTable headTable = (FOTable)head;
			// addBody sets the head as the body's parent. When the head has no bodies yet, it also
			// refreshes the highest column number from the column elements.
			headTable.addBody((FOTableBody)child);
		}

		public override ibex4.collections.GenericListRO getChildElementsRO()
		{
			return _table.getChildren();
		}

		public override ibex4.layout.Solution getClassSpecificSolution()
		{
			return new ibex4.layout.TableSplittingSolution(_table);
		}

		public override bool childObjectsReplaceCurrentHeaderAndFooter()
		{
			return true;
		}
	}
}
