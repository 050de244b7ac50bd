/*
 * Records where an index range begins while the PDF output is written. The shared instance first
 * collects the node's id attributes. Then, when the node carries property 225, it passes the
 * strings of properties 225 and 224, the node and the current physical page number to the
 * rendering context as an index begin entry.
 */
namespace ibex4.destinations.pdf.writers
{
	using System;
	using ibex4.collections;
	using ibex4.formattingobjects;
	using ibex4.interfaces;
	using ibex4.logical;
	using ibex4.properties;
	using ibex4.renderer;
	using ibex4.utils.helpers;
	
	class IndexRangeBeginWriter:IDCollector, IPDFWriter
	{
		/// <summary>
		/// One shared writer is created when the class loads; instance() returns it, and the
		/// protected constructor keeps other code from making more.
		/// </summary>
		private static IndexRangeBeginWriter _instance = new IndexRangeBeginWriter();

		protected IndexRangeBeginWriter()
		{
		}

		public static IndexRangeBeginWriter instance()
		{
			return _instance;
		}

		public virtual void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, System.Object obj, bool add_objects, ibex4.constants.epass_type pass_type)
		{
			RenderingContext rc = adapter.getRC();
			BlockOrInlineLevelNode writee = (BlockOrInlineLevelNode) obj;
			if (writee == null)
				return ;
			// Ids are collected before the index entry, whether or not the node opens an index
			// range.
			collectIdAttributes(adapter, tstack, writee, add_objects);
			// A node without property 225 adds no begin entry, so property 224 is read only when
			// 225 is present.
			if (writee.getHasProperty(225))
			{
				String indexKey = writee.get(225).getString(writee);
				String primary = writee.get(224).getString(writee);
				// Only the physical page number is stored here, while the matching end writer
				// passes both the logical and the physical page number.
				rc.addIndexBeginEntry(indexKey, primary, writee, rc.getPageNumberPhysical());
			}
			
			return ;
		}
	}
}
