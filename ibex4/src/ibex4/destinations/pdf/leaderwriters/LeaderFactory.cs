/*
 * Expands a dotted leader into a list of single-character text nodes placed at regular offsets
 * across the leader's allocated width. getWritableGraphics resolves the font and size and picks a
 * starting offset from a string property of the leader. It then steps along by multiples of the
 * dot's glyph width, adding a dot wherever one fits wholly inside the allocation. Each dot comes
 * from makeDot, which asks the subclass for an empty node through makeDotImpl and copies the
 * leader's line metrics, parent and attributes onto it. DotFactory supplies the character and the
 * spacing factor from the rendering settings.
 */
using System;

using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.collections;
using ibex4.color;
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.utils.helpers;
using ibex4.utils;
using ibex4.properties;
using ibex4.bidi;

namespace ibex4.destinations.pdf.leaderwriters {
	internal abstract class LeaderFactory
	{
		public abstract PCDATA makeDotImpl(RenderingContext rc, float font_size, LogicalPage page);
		public abstract char getCharacter(RenderingContext rc);
		public abstract float getSpacing(RenderingContext rc);

		public GenericList getWritableGraphics(AreaStack stack, TransformationStack tstack, FOLeader leader, RenderingContext rc, LogicalPage page)
		{
			GenericList result = new GenericList();

			// Missing inputs or an unknown font give an empty list rather than an exception.
			if(leader == null || rc == null || page == null)
			{
				return result;
			}
			// get the font info to use
			short font_handle = leader.getFontHandle();
			ILogicalFont logical_font = rc.getFont(font_handle);
			if(logical_font == null)
			{
				return result;
			}
			float font_size = leader.getFontSize();
			if(font_size == 0f)
			{
				// according to the currently defunct XSL2.0 FO rec (May 4th 2004)
				// this is the default value of 12pt (via font-size)
				font_size = 12f; 
			}

			int start_indent = leader.getIndentStart();
			if(leader.traits_rtl)
			{
				start_indent = leader.getIndentEnd();
			}

			FOColour color = leader.foreground_color;

			ibex4.logical.XY start = leader.getStart();
			Property pal = leader.@get((short)91);
			string alignment_adjust = pal.getString(leader);

			int offset = 0;
			string leader_pattern = leader.@get((short)142).getString(leader);
			// The starting offset depends on this property value. For reference-area it is the
			// negated deferment adjustment, or the negated cumulative offset from the reference
			// area. For page it is zero, and for none it is the containing region's content left
			// edge. Any other value keeps zero.
			if("reference-area".Equals(leader_pattern))
			{
				if(leader._containingReferenceAreaStartEdgeIsSet)
				{
					offset = -leader._amountOfDeferrementAdjustmentX;
				}
				else
				{
					offset = -leader.getCumulativeOffsetFromReferenceAreaH(stack);
				}
			}
			else if("page".Equals(leader_pattern))
			{
				offset = 0;
			}
			else if("none".Equals(leader_pattern))
			{
				ObjectWithAttributes containing_area = leader.getContainingRegion();
				if(containing_area != null)
				{
					offset = containing_area.content_offset_left_edge;
				}
			}

			char   dot        = this.getCharacter(rc);
			int      dot_width  = logical_font.getWidthOf(dot, 0, font_size);
			// A zero glyph width would stop the loop below from ever advancing, so no dots are
			// made.
			if(dot_width == 0)
			{
				return result;
			}
			
			ObjectWithAttributes parent = leader.getParent();
			int current_offset = offset + dot_width;
			float leader_dot_spacing = getSpacing(rc);
			// A dot is placed only if it starts at or after the left edge and ends strictly before
			// the right edge. Example with offset 0, dot width 2000, left edge 10000, width 20000
			// and no spacing: offsets 2000 to 8000 are skipped, and dots go at 10000, 12000 …
			// 26000, nine dots in all. At 28000 the dot would end at 30000, the end of the
			// allocation, so the loop breaks.
			while(true)
			{				
				if(current_offset >=leader.allocation_offset_left_edge && current_offset + dot_width < (leader.allocation_offset_left_edge + leader.allocation_inline_progression_dimension))
				{
					PCDATA dot2 = this.makeDot(rc, leader, font_size, page, font_handle, dot_width);
					dot2.allocation_offset_left_edge = current_offset;
					result.push_back(dot2);
				}
				else if(current_offset +dot_width >= leader.allocation_offset_left_edge + leader.allocation_inline_progression_dimension)
				{
					break;
				}

				// A spacing factor near zero means stepping by one dot width. Otherwise the step
				// is the dot width times the factor, truncated to an integer; for example, 2000 ×
				// 1.5 gives 3000.
				if(System.Math.Abs(leader_dot_spacing) < 0.001)
				{
					current_offset+=(int)(float)dot_width; 
				}
				else
				{
					current_offset +=(int)(dot_width * leader_dot_spacing);
				}
			}
			
			return result;
		}

		/// <summary>
		/// Returns a new node on each call, and the caller sets its horizontal offset. The width is
		/// forced to dot_width, and the font handle is set before calculateWidth runs.
		/// </summary>
		public virtual PCDATA makeDot(RenderingContext rc, FOLeader leader, float font_size, LogicalPage page, short font_handle, int dot_width)
		{
			BidiTypeResolver bidi_type_resolver = rc.getBidiTypeResolver();
			PCDATA template = makeDotImpl(rc, font_size, page);

			template.z_index                       = leader.z_index;
			template.ascender                      = leader.ascender;
			template.baseline_shift                = leader.baseline_shift;
			template.descender                     = leader.descender;
			template.half_leading                  = leader.half_leading;
			template.offset_to_bottom_of_text      = leader.offset_to_bottom_of_text;
			template.inline_precedence_left        = leader.inline_precedence_left;
			template.textarea_precedence_right     = leader.textarea_precedence_right;
			template.inline_raw_space_start        = leader.inline_raw_space_start;
			template.inline_raw_space_end          = leader.inline_raw_space_end;
			template.space_before                  = leader.space_before;
			template.inline_retain_space_start     = leader.inline_retain_space_start;
			template.inline_retain_space_end       = leader.inline_retain_space_end;

			template.setParent                     (leader.getParent());           
			template.allocation_inline_progression_dimension = template.content_inline_progression_dimension = dot_width;
			template.appendAttributesFrom          (leader);
			
			char dot = getCharacter(rc);
			template.appendCharacter(dot, bidi_type_resolver.getType(dot));
			template.setFontHandle(font_handle);
			template.calculateWidth(rc, null);

			return template;
		}
	}

	/// <summary>
	/// Concrete factory whose dot character and spacing factor both come from the rendering
	/// settings.
	/// </summary>
	internal class DotFactory : LeaderFactory
	{
		public override PCDATA makeDotImpl(RenderingContext rc, float font_size, LogicalPage page)
		{
			PCDATA template = new PCDATA(rc, font_size, page);

			return template;
		}
		public override char getCharacter(RenderingContext rc)
		{
			return rc.Settings.LeaderDot;
		}
		public override float getSpacing(RenderingContext rc)
		{
			return rc.Settings.LeaderDotSpacing;
		}
	}
}
