/*
 * Resolves the inline space between a preceding node and the next one into a SpaceSpecifier range.
 * It first records each side's precedence on the nodes, then applies forced precedence. After that
 * it compares numeric precedence, and it finally falls back to the larger raw space.
 */
using System;
using ibex4.constants;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.properties.generated;
using ibex4.properties;
using ibex4.utils.helpers;

namespace ibex4.utils.spaceresolvers
{
	/// <summary>Summary description for SpaceResolver2.</summary>
	internal class InlineSpaceResolver2 : AbstractSpaceResolver
	{
		public SpaceSpecifier resolve( InlineLevelNode prev, InlineLevelNode word, bool atStartOfLine )
		{
			SpaceSpecifier resolved = new SpaceSpecifier();
			// A null word, or a word at the start of a line that does not retain its space-start,
			// yields an empty specifier.
			if ( word == null )
			{
				return resolved;
			}
			else if ( atStartOfLine && !word.inline_retain_space_start )
			{
				return resolved;
			}
			else
			{
				RangeSpecifier rs = resolved.getRange();
				bool bFound = false;
				int precedence_summed = 0; // add up precedence if forced
				// Only a non-forced precedence is stored as a number; a forced one just sets the
				// flag.
				if ( word.getHasProperty( Ids.SPACE_START ) == false )
				{
					word.inline_precedence_left = 0;
					word.inline_precedence_left_is_forced = false;
				}
				else
				{
					Property prop_space_start = word.get( Ids.SPACE_START );
					SpacePrecedenceProperty space_precedence_prop = ( SpacePrecedenceProperty ) prop_space_start.get( Ids.PRECEDENCE );
					string rawvalue_space_precedence_prop = space_precedence_prop.getSpecifiedWithUnits();
					if ( "force".Equals( rawvalue_space_precedence_prop ) )
					{
						word.inline_precedence_left_is_forced = true;
					}
					else
					{
						word.inline_precedence_left_is_forced = false;
						word.inline_precedence_left = space_precedence_prop.getInteger( word );
					}
				}

				if ( prev != null )
				{
					if ( prev.getHasProperty( Ids.SPACE_END ) == false )
					{
						prev.textarea_precedence_right = 0;
						prev.textarea_precedence_right_is_forced = false;
					}
					else
					{
						Property prop_space_end = prev.get( Ids.SPACE_END );
						SpacePrecedenceProperty space_precedence_prop = ( SpacePrecedenceProperty ) prop_space_end.get( Ids.PRECEDENCE );
						string rawvalue_space_precedence_prop = space_precedence_prop.getSpecifiedWithUnits();
						if ( "force".Equals( rawvalue_space_precedence_prop ) )
						{
							prev.textarea_precedence_right_is_forced = true;
						}
						else
						{
							prev.textarea_precedence_right_is_forced = false;
							prev.textarea_precedence_right = space_precedence_prop.getInteger( prev );
						}
					}

				}

				// Forced spaces are summed, not maximised. A forced word 6000 and a forced prev
				// 4000 give 10000, and if only one side is forced only its raw space counts.
				if ( word.inline_precedence_left_is_forced )
				{
					bFound = true;
					precedence_summed += word.inline_raw_space_start;
				}

				if ( prev != null )
				{
					if ( prev.textarea_precedence_right_is_forced )
					{
						bFound = true;
						precedence_summed += prev.inline_raw_space_end;
					}
				}

				if ( bFound )
				{
					rs.set( precedence_summed );
					return resolved;
				}

				try
				{
					int precedence_left = 0;
					int precedence_right = 0;
					precedence_left = word.inline_precedence_left;
					if ( prev != null )
					{
						precedence_right = prev.textarea_precedence_right;
					}
					// With numeric precedences the higher side wins outright; e.g. left 2 over
					// right 1 takes the word's raw space-start. Equal precedences take the larger
					// raw space.
					if ( precedence_left != 0 || precedence_right != 0 )
					{
						if ( precedence_left == precedence_right )
						{
							rs.set( Math.Max( word.inline_raw_space_start, prev.inline_raw_space_end ) );
							return resolved;
						}
						else if ( precedence_left > precedence_right )
						{
							rs.set( word.inline_raw_space_start );
							return resolved;
						}
						else
						{
							if ( prev != null )
							{
								rs.set( prev.inline_raw_space_end );
							}
							return resolved;
						}
					}
				}
				catch ( Exception )
				{
					// Any exception during this comparison returns the specifier as it stands.
					return resolved;
				}

				// When both precedences are 0 the larger raw space wins, e.g. 3000 and 5000 give
				// 5000. With no prev, the word's space-start is used alone.
				if ( prev == null )
				{
					rs.set( word.inline_raw_space_start );
				}
				else
				{
					rs.set( Math.Max( word.inline_raw_space_start, prev.inline_raw_space_end ) );
				}

				return resolved;
			}
		}
	}
}
