/*
 * Writes a table body by pushing its allocation and content transforms, marking rows, writing the
 * rows through the writer factory and popping both transforms. Before writing, each row's first
 * and last flags are recomputed from this body's position among the table's bodies. The body
 * itself draws no background and no borders.
 */
namespace ibex4.destinations.pdf.writers
{
	using System;
	using ibex4.collections;
	using ibex4.formattingobjects;
	using ibex4.formattingobjects.tables;
	using ibex4.interfaces;
	using ibex4.properties;
	using ibex4.utils;

	class PDFFOTableBodyWriter:IDCollector, IPDFWriter
	{
		
		public  void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, System.Object obj, bool add_objects, ibex4.constants.epass_type pass_type)
		{
			FOTableBody writee = obj as FOTableBody;
			// we should not be here
			if (writee == null)
				return ;
			
			
			collectIdsAndIndexKeys(adapter, stack, tstack, writee, add_objects);
			
			//the transformations are then done second
			Transform t = TransformationHelper.makeAllocationTransform(tstack, writee);
			tstack.push(t);

			//the content transformation is then done
			t = TransformationHelper.makeContentTransform(tstack, writee);
			tstack.push(t);
			
			
			// An empty body skips the marking but still writes through the enumerable path with
			// its transforms pushed.
			if (!writee.empty())
			{
				int rows = writee.size();
				int i = 0;
				foreach (FOTableRow row in writee)
				{
					// Both flags are cleared on every pass, so a row never keeps a flag set by an
					// earlier write.
					row.is_first_row = false;
					row.is_last_row = false;
					
					// Only row 0 of the first body is marked first. Rows in later bodies are never
					// first.
					if (writee.is_first_body)
					{
						if (i == 0)
						{
							row.is_first_row = true;
						}
					}
					// Only the final row of the last body is marked last. For example, a single
					// body with three rows marks row 0 first and row 2 last. A body that is both
					// first and last with one row marks that row as both.
					if (writee.is_last_body)
					{
						if (i + 1 == rows)
						{
							row.is_last_row = true;
						}
					}
					
					++i;
				}
			}
			
			// The flags must be set before this call, because the row writers reached from here
			// read them.
			WriterFactory.writeEnumerable(adapter, stack, tstack, writee, add_objects, pass_type);
			
			tstack.pop();
			
			// remove transformation(s)
			tstack.pop();
		}
		
	}
}
