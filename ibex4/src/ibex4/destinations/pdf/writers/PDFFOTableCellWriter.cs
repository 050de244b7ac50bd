namespace ibex4.destinations.pdf.writers
{
	using ibex4.collections;
	using ibex4.color;
	using ibex4.formattingobjects;
	using ibex4.formattingobjects.tables;
	using ibex4.interfaces;
	using ibex4.properties;
	using ibex4.utils;
	
	class PDFFOTableCellWriter:IDCollector, IPDFWriter
	{
		private static PDFFOTableCellWriter _instance = new PDFFOTableCellWriter();

		protected PDFFOTableCellWriter()
		{
		}

		public static PDFFOTableCellWriter getInstance()
		{
			return _instance;
		}

		/// <summary>
		/// Replaces a transparent cell background with the first non-transparent colour found on
		/// the row, then the body, then the column at the cell's lowest column index, then the
		/// table. Background traits are always recalculated at the end, whether or not a colour was
		/// inherited.
		/// </summary>
		private void  updateBackgroundColor(FOTableCell cell)
		{
			Property p = cell.get(27);
			FOColour c = p.getColor(cell);
			// A null colour skips the whole inheritance chain, so only an explicitly transparent
			// cell looks upward.
			if (c != null && c.getIsTransparent())
			{
				//we do not use the traits or the references here, because we need more
				//complete information to locate the source, which is Column
				bool backgroundColorDone = false;
				
				FOTableRow row = cell.getParentAsRowOrNull();
				if (row != null)
				{
					c = row.get(27).getColor(row);
					// The row, body, column and table colours are used without a null check, so
					// each level must return a non-null colour here.
					if (!c.getIsTransparent())
					{
						cell.setAttribute(27, c);
						backgroundColorDone = true;
					}
					else
					{
						// The cast assumes a row's parent is always a table body; any other parent
						// type throws here.
						FOTableBody body = (FOTableBody) row.getParent();
						if (body != null)
						{
							c = body.get(27).getColor(body);
							if (!c.getIsTransparent())
							{
								cell.setAttribute(27, c);
								backgroundColorDone = true;
							}
							else
							{
								//ok, now table column, as this is at this stage the primary roots are completed:
								int column_nr = cell.getColumnNumberLowestZeroBased();
								//approach: suppose that spans are not at random locations but span a whole column.
								
								FOTable table = (FOTable) body.getParent();
								GenericList columns = table.getColumns();
								// A cell whose column index is past the declared columns skips the
								// column step and falls through to the table colour.
								if (columns != null && columns.Count > column_nr)
								{
									FOTableColumn column = (FOTableColumn) columns[column_nr];
									c = column.get(27).getColor(column);
									if (!c.getIsTransparent())
									{
										cell.setAttribute(27, c);
										backgroundColorDone = true;
									}
								}
								
								if (!backgroundColorDone && table != null)
								{
									c = table.get(27).getColor(table);
									if (!c.getIsTransparent())
									{
										cell.setAttribute(27, c);
										backgroundColorDone = true;
									}
								}
							}
						}
					}
				}
			}
			// This runs after any setAttribute above so the traits reflect the inherited colour.
			cell.calcBackgroundTraits();
		}
		
		
		/// <summary>
		/// Each pass does one thing: backgrounds, borders or normal content. The allocation
		/// transform is pushed for every pass and popped once at the end, so the push and pop must
		/// stay paired.
		/// </summary>
		public  void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, System.Object obj, bool add_objects, ibex4.constants.epass_type pass_type)
		{
			if (!(obj is FOTableCell))
				return ;
			
			FOTableCell writee = (FOTableCell) obj;
			//the order is important
			if (pass_type == ibex4.constants.epass_type.table_backgrounds_only)
			{
				// The colour has to be settled before the background is written later in this same
				// pass.
				updateBackgroundColor(writee);
			}
			
			//the id collection is done first,
			//because the placement of background affects it
			if (pass_type == ibex4.constants.epass_type.table_backgrounds_only)
			{
				collectIdsAndIndexKeys(adapter, stack, tstack, writee, add_objects);
			}
			
			//the transformations are then done second
			Transform t = TransformationHelper.makeAllocationTransform(tstack, writee);
			tstack.push(t);
			
			switch (pass_type)
			{
				
				case ibex4.constants.epass_type.table_backgrounds_only:
					adapter.writeBackground(stack, tstack, writee, true, add_objects);
					break;
				
				// The content transform is pushed and popped within this case, so the allocation
				// transform is the only one left for the final pop.
				case ibex4.constants.epass_type.normal:
					//the content transformation is then done
					t = TransformationHelper.makeContentTransform(tstack, writee);
					tstack.push(t);
					
					WriterFactory.writeEnumerable(adapter, stack, tstack, writee, add_objects, pass_type);
					//the floats
					WriterFactory.writeGenericList(adapter, stack, tstack, writee.getFloatsDescendantFromThisRefArea(), add_objects, pass_type);

					tstack.pop();
					break;
				
				
				case ibex4.constants.epass_type.table_borders_only:
					adapter.writeBorders(stack, tstack, writee, add_objects);
					break;
				
				default: 
					break;
				
			}
			
			
			// remove transformation(s)
			tstack.pop();
			
		}
		
	}
}
