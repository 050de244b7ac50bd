namespace ibex4.destinations.pdf.writers
{
	using ibex4.collections;
	using ibex4.formattingobjects.tables;
	using ibex4.interfaces;

	/// <summary>
	/// Writes each row cell in the row's content transform, using the caller's pass type.
	/// </summary>
	class PDFFOTableRowWriter:IDCollector, IPDFWriter
	{
		private static PDFFOTableRowWriter _instance = new PDFFOTableRowWriter();

		private PDFFOTableRowWriter()
		{
		}

		public static PDFFOTableRowWriter instance()
		{
			return _instance;
		}

		public  void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, System.Object obj, bool add_objects, ibex4.constants.epass_type pass_type)
		{
			if (!(obj is FOTableRow))
				return ;
			
			FOTableRow writee = (FOTableRow) obj;
			
			//the id collection is done first,
			//because the placement of background affects it
			collectIdsAndIndexKeys(adapter, stack, tstack, writee, add_objects);
			
			//the transformations are then done second
			Transform t = TransformationHelper.makeAllocationTransform(tstack, writee);
			tstack.push(t);

			//the content transformation is then done
			t = TransformationHelper.makeContentTransform(tstack, writee);
			tstack.push(t);
			
			// Every child is cast to a table cell; any other child throws here.
			foreach (FOTableCell writee_obj in writee)
			{
				WriterFactory.write(adapter, stack, tstack, writee_obj, add_objects, pass_type);
			}

			tstack.pop();
			
			// remove transformation(s)
			tstack.pop();
			
		}
		
	}
}
