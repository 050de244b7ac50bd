/*
 * Writes a table-and-caption. It collects its IDs and index keys and pushes its allocation and
 * content transforms. It then writes the table and then the caption through WriterFactory with the
 * caller's pass type, and pops both transforms.
 */
using ibex4.collections;
using ibex4.formattingobjects.tableandcaption;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.renderer;
namespace ibex4.destinations.pdf.writers
{
	internal class PDFFOTableAndCaptionWriter : IDCollector ,IPDFWriter
	{
		public void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, constants.epass_type pass_type)
		{
			
			// A null input returns early; a non-null object of another type makes this cast throw
			// InvalidCastException.
			FOTableAndCaption writee = (FOTableAndCaption) obj;
			if (writee == null)
			{
				return ;
			}
			collectIdsAndIndexKeys(adapter, stack, tstack, writee, add_objects);
			
			tstack.push(TransformationHelper.makeAllocationTransform(tstack, writee));
			tstack.push(TransformationHelper.makeContentTransform(tstack, writee));

            FOTableCaption caption = writee.getCaption();
            FOTable table = writee.getTable();

            // Either part may be missing, and the table is always written before the caption.
            if (table != null)
                WriterFactory.write(adapter, stack, tstack, table, add_objects, pass_type);

            if (caption != null)
                WriterFactory.write(adapter, stack, tstack, caption, add_objects, pass_type);

			tstack.pop();
			tstack.pop();
		}
	}
}
