/*
 * Writes a leader. For the background, and again for the borders, the leader's block dimensions
 * are set to the leader width. Between those two steps and after the borders, they are set back to
 * their saved values. The graphic in between is chosen by leader style and written through the
 * writer factory with the normal pass: dots and space each give a list of PCDATA words, and the
 * other styles give a segment list.
 */
namespace ibex4.destinations.pdf.writers
{
	using ibex4.collections;
	using ibex4.constants;
	using ibex4.formattingobjects.inline;
	using ibex4.interfaces;
	using ibex4.logical;
	using ibex4.renderer;

	class PDFFOLeaderWordWriter:WordWithBorderWriter
	{
		
		public override void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, System.Object obj, bool add_objects, epass_type pass_type)
		{
			// Missing input, a missing rendering context or a missing logical page ends the call
			// with nothing written.
			if (obj == null || adapter == null || !(obj is FOLeader))
				return ;
			
			RenderingContext rc = adapter.getRC();
			if (rc == null)
				return ;
			
			LogicalPage page = rc.getLogicalPage();
			if (page == null)
				return ;
			
			FOLeader writee = (FOLeader) obj;
			
			ibex4.logical.XY start = writee.getStart();
			// The value of property 147 in mps is used as the thickness of the box for the
			// background and the borders.
			int saved_leader_width = writee.get(147).getMps(writee);
			int save_alloc_bpd = writee.allocation_block_progression_dimension;
			int save_content_bpd = writee.content_block_progression_dimension;
			
			// Both block dimensions are overwritten for now, so the background writer, which reads
			// them, covers only the leader thickness.
			writee.allocation_block_progression_dimension = saved_leader_width;
			writee.content_block_progression_dimension = writee.allocation_block_progression_dimension;
			
			Transform current = tstack.peek();
			// The box is centred on the leader start. For example, start.ay 3000 and width 1000
			// give an offset of -(3000 + 500) = -3500.
			Transform leader_transform = TransformationHelper.makeTransform(tstack, writee, 0, - (start.ay + saved_leader_width / 2));
			tstack.push(leader_transform);
			writeBackgroundOnly(adapter, stack, tstack, writee, add_objects);
			tstack.pop();
			
			
			//clear background so it does not impact on leader width
			writee.allocation_block_progression_dimension = save_alloc_bpd;
			writee.content_block_progression_dimension = save_content_bpd;
			
			
			ibex4.constants.eLeaderStyle es = writee.getStyle();
			ibex4.utils.SegmentListWrapper sw = null;
			GenericList objs = null;
			
			// The style factories run with the original block dimensions restored, so the graphics
			// they build are not sized by the background box.
			switch (es)
			{
				
				case ibex4.constants.eLeaderStyle.dots: 
					objs = new destinations.pdf.leaderwriters.DotFactory().getWritableGraphics(stack, tstack, writee, rc, page);
					foreach (PCDATA word_run in objs)
					{
						//the standard writer
						WriterFactory.write(adapter, stack, tstack, word_run, add_objects, epass_type.normal);
					}

					break;

				// Any style not listed, including a solid rule, draws a single rule. The boolean
				// false separates it from the double-line case.
				default:
					sw = destinations.pdf.leaderwriters.RuleFactory.getWritableGraphics(writee, rc, false);
					if (sw != null)
					{
						WriterFactory.write(adapter, stack, tstack, sw, add_objects, epass_type.normal);
					}
					break;
				
				
				case ibex4.constants.eLeaderStyle.dashes: 
					sw = destinations.pdf.leaderwriters.DashFactory.getWritableGraphics(writee, rc);
					if (sw != null)
					{
						WriterFactory.write(adapter, stack, tstack, sw, add_objects, epass_type.normal);
					}
					break;
				
				
				case ibex4.constants.eLeaderStyle.double_line: 
					// The same rule factory with true produces a double line.
					sw = destinations.pdf.leaderwriters.RuleFactory.getWritableGraphics(writee, rc, true);
					if (sw != null)
					{
						WriterFactory.write(adapter, stack, tstack, sw, add_objects, epass_type.normal);
					}
					break;
				
				
				// The space style, like the dots style, gives PCDATA words, which go to the
				// standard word writer.
				case ibex4.constants.eLeaderStyle.space: 
					objs = new destinations.pdf.leaderwriters.SpaceFactory().getWritableGraphics(stack, tstack, writee, rc, page);
					foreach (PCDATA word_run in objs)
					{
						//the standard writer 
						WriterFactory.write(adapter, stack, tstack, word_run, add_objects, epass_type.normal);
					}
					break;
				}
				
				
			// The leader dimensions are applied again so the borders match the background box, and
			// the same leader transform is reused.
			writee.allocation_block_progression_dimension = saved_leader_width;
			writee.content_block_progression_dimension = writee.allocation_block_progression_dimension;
			
			tstack.push(leader_transform);
			writeTransformedBorders(adapter, stack, tstack, writee, add_objects);
			tstack.pop();
			
			
			// The saved values are restored at the end, so the node leaves this writer with its
			// original dimensions.
			writee.allocation_block_progression_dimension = save_alloc_bpd;
			writee.content_block_progression_dimension = save_content_bpd;
			
		}
	}
}
