/*
 * Writes an inline container by collecting its ids and then writing its block-level aspect through
 * the writer factory. The aspect is written under a transform that moves it up from the text
 * bottom by its own allocation height. While it is written, the aspect is also pushed on the area
 * stack.
 */
namespace ibex4.destinations.pdf.writers
{
	using ibex4.collections;
	using ibex4.constants;
	using ibex4.formattingobjects;
	using ibex4.formattingobjects.inline;
	using ibex4.interfaces;

	class PDFFOInlineContainerWriter:WordWithBorderWriter, IPDFWriter
	{
		public override void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, System.Object obj, bool add_objects, epass_type pass_type)
		{
			if (!(obj is FOInlineContainer))
				return ;
			
			FOInlineContainer writee = (FOInlineContainer) obj;
			collectIdsAndIndexKeys(adapter, stack, tstack, writee, add_objects);
			
			// A container without a block-level aspect produces only its ids.
			BlockLevelAspect aspect = writee.getBlockLevelAspect();
			if (aspect != null)
			{
				// The vertical offset is the text bottom less the aspect's allocation height, so
				// the aspect's top sits that far above the baseline position. For example, 12000
				// less 30000 gives -18000.
				Transform t = TransformationHelper.makeTransform(tstack, aspect, 0, writee.offset_to_bottom_of_text - aspect.allocation_block_progression_dimension);
				tstack.push(t);
				// The area stack and the transformation stack are pushed and popped in mirror
				// order around the write, so nested writers see this aspect as their enclosing
				// area.
				stack.push(aspect);
				WriterFactory.write(adapter, stack, tstack, aspect, add_objects, pass_type);
				stack.pop();
				tstack.pop();
			}
		}
	}
}
