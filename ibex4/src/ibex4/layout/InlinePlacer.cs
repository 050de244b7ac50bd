/*
 * Places an inline's children on the line and prepares start and end markers for space resolution.
 * The default constructor selects the inline behaviour, and subclasses such as BidiOverridePlacer
 * pass their own. The space helpers store the raw space-start and space-end on a marker. They
 * raise its retain flag when the inline's conditionality is retain or its precedence is force, and
 * InlineSpaceResolver2 later reads both fields.
 */
using System;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.collections;
using ibex4.renderer;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.utils.helpers;

namespace ibex4.layout
{
	/// <summary>Summary description for InlinePlacer.</summary>
	internal class InlinePlacer : AbstractInlinePlacer
	{
		public InlinePlacer() : base( Behaviours.inline )
		{
		}

		public InlinePlacer( PlacerBehaviour child ) : base( child )
		{
		}

		public override InlineLevelNode placeNormally( RenderingContext rc, AreaStack stack, Spacing spacing, BlockOrInlineLevelNode prevAreaForSpacing, BlockOrInlineLevelNode node, int current_column_number_zerobased )
		{
			// Placement is handed entirely to positionChildren, and this override always returns
			// null.
			this.positionChildren( rc, stack, spacing, node, current_column_number_zerobased );
			return null;
		}

		private void applySpaceStart( InlineLevelNode start_marker, int space_start, FOInline inline )
		{
			start_marker.inline_raw_space_start = space_start; // no matter what, this is the raw space, according to the XSL spec
			SpaceStartProperty space_start_prop = ( SpaceStartProperty ) inline.get( Ids.SPACE_START );
			// Either test alone sets the flag, and nothing here clears it, so a marker that is
			// already flagged stays retained.
			if ( "retain".Equals( space_start_prop.get( Ids.CONDITIONALITY ).getSpecifiedWithUnits() ) )
			{
				start_marker.inline_retain_space_start = true;
			}
			if ( "force".Equals( space_start_prop.get( Ids.PRECEDENCE ).getSpecifiedWithUnits() ) )
			{
				start_marker.inline_retain_space_start = true;
			}
		}

		private void applySpaceEnd( InlineLevelNode end_marker, int space_end, FOInline inline )
		{
			end_marker.inline_raw_space_end = space_end; // no matter what, this is the raw space, according to the XSL spec
			SpaceEndProperty space_end_prop = ( SpaceEndProperty ) inline.get( Ids.SPACE_END );
			if ( "retain".Equals( space_end_prop.get( Ids.CONDITIONALITY ).getSpecifiedWithUnits() ) )
			{
				end_marker.inline_retain_space_end = true;
			}
			if ( "force".Equals( space_end_prop.get( Ids.PRECEDENCE ).getSpecifiedWithUnits() ) )
			{
				end_marker.inline_retain_space_end = true;
			}
		}
	}
}
