/*
 * Works out the block-progression height of one line of inline content and where each inline's
 * text bottom sits within it. stack first derives the block font's ascender, descender and size,
 * the line height and the half-leading, and keeps them in shared fields. It then trims whitespace
 * and calls the subclass's stackImpl, which sets the line's height. Afterwards it shrinks a line
 * that cannot fit its region and zeroes a line holding only zero-height elements. The max-height
 * and line-height variants measure the inlines through getMaxBox, which also records each inline's
 * offset_to_bottom_of_text. LineStacker4Factory picks one variant from the line's strategy
 * property, and spaceOut later positions the words horizontally.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties.generated;
using ibex4.regions;
using ibex4.renderer;

namespace ibex4.stackers
{
   abstract internal class LineStacker4:
      LineStacker
   {
      /// <summary>
      /// Line height in millipoints from the block's line-height property, before any clamping done
      /// by stackImpl.
      /// </summary>
      protected int _line_height;
      /// <summary>
      /// Half of the block's leading, rounded toward zero. It can be negative unless the settings
      /// disable negative leading.
      /// </summary>
      protected int _half_leading;
      /// <summary>
      /// Block font metrics, refreshed by every stack call. getMaxBox reads them, so it is only
      /// meaningful after stack has run for the same block.
      /// </summary>
      protected ILogicalFont _block_font;
      protected int _block_font_size;
      protected int _block_ascender;
      protected int _block_descender;
      /// <summary>
      /// Context passed at construction. Font lookups through the font factory use it rather than
      /// the rc argument of each call.
      /// </summary>
      protected RenderingContext _rc;

      /// <summary>
      /// Must set line.allocation_block_progression_dimension. stack reads that value afterwards
      /// for the region-fit and zero-height checks.
      /// </summary>
      public abstract void stackImpl( RenderingContext rc, FOBlock block, FOLine line );

      protected LineStacker4( RenderingContext rc )
      {
         _rc = rc;
      }

      public override void stack( RenderingContext rc, FOBlock block, FOLine line )
      {
         // Passes -1 for the second argument, as every font lookup in this class does.
         _block_font = _rc.getFontFactory().getFont( block, -1 );
         // The value of property 66 in points scales the per-unit font metrics. Multiplied by 1000
         // it gives the size in millipoints, so 12pt becomes 12000.
         float sf = block.@get( (short)66 ).getPts( block );
         _block_font_size = (int)( sf * 1000 );
         _block_ascender = (int)( _block_font.getAscender() * sf );
         // Negated so that a font reporting its descender below the baseline as a negative number
         // yields a positive distance, which is added to the ascender just below.
         _block_descender = (int)( -( _block_font.getDescender() * sf ) );
         int block_font_height = _block_ascender + _block_descender;
         LineHeightProperty lh = (LineHeightProperty)block.@get( (short)105 );
         SpaceOptimumProperty line_progression_dimension = (SpaceOptimumProperty)lh.@get( 285 );
         // Reads the line-progression component of line-height in millipoints.
         _line_height = line_progression_dimension.getMps( block );
         // Example: a line height of 14400 with ascender 9000 and descender 3000 leaves a leading
         // of 2400, giving a half-leading of 1200.
         int leading = _line_height - block_font_height;
         // A line height smaller than the font gives negative leading. With the setting on, it is
         // clamped to 0 so lines never overlap their glyphs.
         if ( leading < 0 && rc.Settings.DisableNegativeLeading )
         {
            leading = 0;
         }

         // Integer division truncates, so a leading of -5 gives -2 and an odd leading of 2401
         // gives 1200.
         _half_leading = leading / 2;

         // Trimming is skipped only when both whitespace-collapse and whitespace-treatment
         // preserve; either one alone triggers it.
         if ( block.getWhitespaceCollapse() != eWhitespaceCollapse.preserve
              || block.getWhitespaceTreatment() != eWhitespaceTreatment.preserve
         )
         {
            line.trimBasedOnAlignment( rc );
         }

         // Runs after the metrics above are set, because every subclass and getMaxBox read those
         // fields.
         stackImpl( rc, block, line );

         // With no containing region, the fit check is skipped entirely.
         ObjectWithAttributes region = block.getContainingRegion();
         if ( region != null )
         {
            int available = region.content_block_progression_dimension;
            int degrees = block.getCumulativeRotationDegreesFromRegion();
            // At a quarter or three-quarter turn, the line's height runs along the region's inline
            // axis, so that dimension is the limit. Only exactly plus or minus 90 or 270 are
            // treated this way.
            if ( Math.Abs( degrees ) == 90 || Math.Abs( degrees ) == 270 )
            {
               available = region.content_inline_progression_dimension;
            }

            int needed = line.allocation_block_progression_dimension;
            ObjectWithAttributes ancestor = block;
            // Adds the space-before of the block and up to 19 ancestors, at most 20 in total. The
            // loop stops before adding anything from an FORegion or once it runs out of parents.
            for ( int i = 20;
                    ancestor != null && i > 0;
                    i-- )
            {
               needed += ancestor.space_before;
               ancestor = ancestor.getParent();
               if ( ancestor is FORegion )
               {
                  break;
               }
            }

            if ( needed > available )
            {
               Logger.getLogger().info( "line height + space before exceeds height of region" );
               if ( !line.empty() )
               {
                  // Logs only the first child that carries attributes, to point at the source
                  // location.
                  foreach ( object o in line )
                  {
                     if ( o is ObjectWithAttributes )
                     {
                        ObjectWithAttributes oa = (ObjectWithAttributes)o;
                        Logger.getLogger().info( "line includes " + oa.getDescriptionForErrorMessages() + " from " + oa.getXMLLocation() );
                        break;
                     }
                  }
               }
               // The line is cut rather than rejected, so layout can continue. The float product
               // is truncated: 50000 available gives 40000.
               line.allocation_block_progression_dimension = (int)( available * 0.8f );
            }
         }

         if ( line.allocation_block_progression_dimension > 0 )
         {
            if ( !line.empty() )
            {
               // Every child must be a BlockOrInlineLevelNode, because the foreach casts to it. A
               // single child that is not an AZeroHeightElement keeps the height.
               bool only_has_zero_width_children = true;
               foreach ( BlockOrInlineLevelNode child in line )
               {
                  if ( !( child is AZeroHeightElement ) )
                  {
                     only_has_zero_width_children = false;
                     break;
                  }
               }
               // A non-empty line made only of zero-height elements takes no vertical space at
               // all.
               if ( only_has_zero_width_children )
               {
                  line.allocation_block_progression_dimension = 0;
                  line.content_block_progression_dimension = 0;
               }
            }
         }
      }

    /// <summary>
    /// Returns the tallest ascender plus the tallest descender over the line's inlines, both
    /// measured from the baseline and including baseline shifts where counted. The result excludes
    /// leading, and it is 0 for an empty line. As a side effect it sets ascender, descender,
    /// baseline_shift, half_leading and offset_to_bottom_of_text on each inline.
    /// </summary>
    protected int getMaxBox(
        RenderingContext rc,
                              FOLine line
                              )
      {
         int ascender = 0;
         int descender = 0;

         // True when any non-whitespace inline resolves to the dominant baseline. That case
         // disables the leader and inline-container special cases below.
         bool has_an_explicit_baseline = false;
         foreach ( InlineLevelNode fo in line )
         {
            if ( !fo.getIsWhitespace() )
            {
               eBaseline baseline = fo.calculateAlignmentBaseline();
               if ( baseline == eBaseline.dominant )
               {
                  has_an_explicit_baseline = true;
               }
            }

         }

         // Top-aligned inlines must wait until the tallest ascender of the other inlines is known,
         // because they hang down from it.
         GenericList deferred = new GenericList();

         foreach ( InlineLevelNode fo in line )
         {
            int sum = 0;
            float fontSize = fo.getFontSize();
            ILogicalFont font = rc.getFont( fo.getFontHandle() );
            if ( font == null )
            {
               font = _rc.getFontFactory().getFont( fo, -1 );
            }
            int height = 0;

            string ss = fo.@get( (short)106 ).getString( fo );
            // Set before any deferral, so the second pass reads this flag for deferred inlines
            // too.
            fo.consider_baseline_shift = true;
            if ( "disregard-shifts".Equals( ss ) )
            {
               fo.consider_baseline_shift = false;
            }

            fo.baseline_shift = calculateBaselineShift( fo, _block_font, fontSize );

            eBaseline align = fo.getAlignmentBaseline();
            if ( align == eBaseline.text_before_edge
                 || align == eBaseline.before_edge )
            {
               deferred.push_back( fo );
               continue;
            }

            // text_after_edge inlines get their own ascender and descender but never raise the
            // line's maxima.
            bool consider_normally = eBaseline.dominant == align
                                     || eBaseline.middle == align
                                     || eBaseline.after_edge == align;

            // height_source decides whether an inline is measured by its own content height or by
            // its font's metrics.
            height_source source = fo.getHeightSource();
            switch ( source )
            {
               case height_source.calculate:
                  height = 0;
                  // External graphics use their own recalculation; other inlines use the generic
                  // one.
                  if ( fo is FOExternalGraphic )
                  {
                     FOExternalGraphic image = (FOExternalGraphic)fo;
                     height = image.recalculateBlockProgressionDimension2();
                  }
                  else
                  {
                     height = fo.recalculateBlockProgressionDimension();
                  }

                  switch ( align )
                  {
                     case eBaseline.before_edge:
                     case eBaseline.text_before_edge:
                        // can have no effect
                        break;

                     // Centers the box on the baseline. A height of 20000 gives 10000 above and
                     // 10000 below. A shift of 2000, when counted, makes it 12000 above and 8000
                     // below.
                     case eBaseline.middle:
                        fo.ascender = height / 2;
                        fo.descender = fo.ascender;
                        if ( consider_normally )
                        {
                           if ( fo.consider_baseline_shift )
                           {
                              ascender = Math.Max( fo.ascender + fo.baseline_shift, ascender );
                           }
                           else
                           {
                              ascender = Math.Max( fo.ascender, ascender );
                           }
                        }
                        if ( consider_normally )
                        {
                           if ( fo.consider_baseline_shift )
                           {
                              descender = Math.Max( fo.descender - fo.baseline_shift, descender );
                           }
                           else
                           {
                              descender = Math.Max( fo.descender, descender );
                           }
                        }
                        break;

                     // The whole box sits above the baseline. For example, an image 30000 tall
                     // gets ascender 30000 and descender 0.
                     default: // dominant, text_after_edge, after_edge
                        fo.ascender = height;
                        if ( consider_normally )
                        {
                           if ( fo.consider_baseline_shift )
                           {
                              ascender = Math.Max( fo.ascender + fo.baseline_shift, ascender );
                           }
                           else
                           {
                              ascender = Math.Max( fo.ascender, ascender );
                           }
                        }
                        fo.descender = 0;
                        if ( consider_normally )
                        {
                           if ( fo.consider_baseline_shift )
                           {
                              descender = Math.Max( fo.descender - fo.baseline_shift, descender );
                           }
                           else
                           {
                              descender = Math.Max( fo.descender, descender );
                           }
                        }
                        break;
                  }
                  break;

               // Font-sized inlines take the font's ascender and descender scaled by their own
               // size, whatever their alignment, and feed the maxima as in the calculated case.
               case height_source.font_size:
                  // either given by a specific font-size, or by an animated string
                  fo.ascender = (int)( font.getAscender() * fontSize );

                  if ( consider_normally )
                  {
                     if ( fo.consider_baseline_shift )
                     {
                        ascender = Math.Max( fo.ascender + fo.baseline_shift, ascender );
                     }
                     else
                     {
                        ascender = Math.Max( fo.ascender, ascender );
                     }
                  }

                  fo.descender = -(int)( font.getDescender() * fontSize );
                  if ( consider_normally )
                  {
                     if ( fo.consider_baseline_shift )
                     {
                        descender = Math.Max( fo.descender - fo.baseline_shift, descender );
                     }
                     else
                     {
                        descender = Math.Max( fo.descender, descender );
                     }
                  }
                  // sum and height are not read again after this pass.
                  sum = fo.ascender + fo.descender;
                  height = sum;
                  break;
            }
         }

         // The tallest counted ascender of the non-deferred inlines. Deferred inlines are aligned
         // to its top.
         int maxHeight = ascender; // save this away for later use
         IEnumerator e = deferred.GetEnumerator();
         while ( e.MoveNext() )
         {
            InlineLevelNode fo = (InlineLevelNode)e.Current;
            int sum = 0;
            float fontSize = fo.getFontSize();
            ILogicalFont font = rc.getFont( fo.getFontHandle() );
            if ( font == null )
            {
               font = _rc.getFontFactory().getFont( fo, -1 );
            }
            int height = 0;

            string ss = fo.@get( (short)106 ).getString( fo );

            fo.baseline_shift = calculateBaselineShift( fo, _block_font, fontSize );

            eBaseline align = fo.getAlignmentBaseline();

            height_source source = fo.getHeightSource();
            switch ( source )
            {
               // The box's top is pinned at maxHeight and the rest hangs below. With maxHeight
               // 9000 and a total of 20000, the ascender is 9000 and the descender 11000, which
               // can raise the line's descender.
               case height_source.font_size:
                  // either given by a specific font-size, or by an animated string
                  fo.ascender = (int)( font.getAscender() * fontSize );
                  fo.descender = -(int)( font.getDescender() * fontSize );
                  sum = fo.ascender + fo.descender;
                  fo.ascender = maxHeight;
                  fo.descender = sum - fo.ascender;
                  // Uses the consider_baseline_shift flag stored during the first pass.
                  if ( fo.consider_baseline_shift )
                  {
                     descender = Math.Max( fo.descender - fo.baseline_shift, descender );
                  }
                  else
                  {
                     descender = Math.Max( fo.descender, descender );
                  }
                  height = sum;
                  break;

               // Every deferred inline is before_edge or text_before_edge, so the inner switch
               // always matches.
               case height_source.calculate:
                  height = 0;
                  if ( fo is FOExternalGraphic )
                  {
                     FOExternalGraphic image = (FOExternalGraphic)fo;
                     height = image.recalculateBlockProgressionDimension2();
                  }
                  else
                  {
                     height = fo.recalculateBlockProgressionDimension();
                  }

                  switch ( align )
                  {
                     // Same hanging rule as for font-sized inlines, using the recalculated height.
                     // A box shorter than maxHeight gets a negative descender, which leaves the
                     // maximum unchanged.
                     case eBaseline.before_edge:
                     case eBaseline.text_before_edge:
                        fo.ascender = maxHeight;
                        fo.descender = height - maxHeight;
                        if ( fo.consider_baseline_shift )
                        {
                           descender = Math.Max( fo.descender - fo.baseline_shift, descender );
                        }
                        else
                        {
                           descender = Math.Max( fo.descender, descender );
                        }
                        break;
                  }
                  break;
            }
         }

         // The value returned to stackImpl, taken before any special case below can change the
         // offsets.
         int total = ascender + descender;

         // Distance from the line's top to the shared baseline: the leading above plus the tallest
         // ascender. With half-leading 1200 and ascender 9000 it is 10200.
         int adjusted_ascender = _half_leading + ascender;
         int adjusted_half_leading = _half_leading;
         // Top of the block font's box, measured from the line's top.
         int adjusted_above_font = adjusted_ascender - _block_ascender;
         // Bottom of the tallest descender.
         int adjusted_below_font = adjusted_ascender + descender;
         // Bottom of the block font's box.
         int adjusted_below_base_line = adjusted_ascender + _block_descender;
         // Baseline minus half the block ascender, which is the point middle-aligned inlines are
         // centered on.
         int adjusted_above_base_line = adjusted_ascender - _block_ascender / 2;

         if ( !has_an_explicit_baseline )
         {
            IReadOnlyList leaders = line.getLeaders();
            // When every inline is a leader, the baseline and the two bottoms move to the line's
            // full height, so the leaders sit on the bottom edge.
            if ( leaders.size() == line.size() )
            {
               adjusted_ascender = _line_height;
               adjusted_below_base_line = _line_height;
               adjusted_below_font = _line_height;
               has_an_explicit_baseline = true;
            }
         }

         // Same rule for lines made only of inline containers.
         if ( !has_an_explicit_baseline )
         {
            GenericList inlineContainers = line.getInlineContainers();
            if ( inlineContainers.size() == line.size() )
            {
               adjusted_ascender = _line_height;
               adjusted_below_base_line = _line_height;
               adjusted_below_font = _line_height;
               has_an_explicit_baseline = true;

               if ( inlineContainers.size() > 0 )
               {
                  FOInlineContainer first = (FOInlineContainer)inlineContainers.first();
               }
            }
         }

         // Without a dominant inline or either special case, before_edge inlines start at the
         // block font's top and after_edge inlines end at the block font's bottom.
         if ( !has_an_explicit_baseline )
         {
            adjusted_half_leading = adjusted_above_font;
            adjusted_below_font = adjusted_below_base_line;
         }

         // Each inline's offset is measured from the line's top down to the bottom of its text.
         // Inlines with another alignment keep the offset they already had.
         foreach ( InlineLevelNode fo in line )
         {
            eBaseline baseline = fo.getAlignmentBaseline();
            switch ( baseline )
            {
               // A positive baseline shift raises the text. With offset 10200 and shift 2000 it
               // becomes 8200.
               case eBaseline.dominant:
                  fo.half_leading = _half_leading;
                  fo.offset_to_bottom_of_text = adjusted_ascender;

                  if ( fo.baseline_shift != 0 )
                  {
                     fo.offset_to_bottom_of_text -= fo.baseline_shift;
                  }
                  break;

               case eBaseline.before_edge:
                  fo.half_leading = _half_leading;
                  // The box starts at the chosen top edge, so its bottom is that edge plus its
                  // full height.
                  fo.offset_to_bottom_of_text = adjusted_half_leading + fo.ascender + fo.descender;
                  break;

               case eBaseline.text_before_edge:
                  fo.half_leading = _half_leading;
                  fo.offset_to_bottom_of_text = adjusted_above_font + fo.ascender;
                  break;

               // Centers the inline's full height on the middle point computed above.
               case eBaseline.middle:
                  fo.half_leading = _half_leading;
                  fo.offset_to_bottom_of_text = adjusted_above_base_line;
                  fo.offset_to_bottom_of_text += ( fo.ascender + fo.descender ) / 2;
                  break;

               case eBaseline.after_edge:
                  fo.half_leading = _half_leading;
                  fo.offset_to_bottom_of_text = adjusted_below_font;
                  break;

               // Takes the line's whole box height as its ascender and has no half-leading, with
               // its bottom on the block font's bottom.
               case eBaseline.text_after_edge:
                  fo.half_leading = 0;
                  fo.ascender = total;
                  fo.offset_to_bottom_of_text = adjusted_below_base_line;
                  break;
            }
         }

         return total;
      }

      /// <summary>
      /// Places the line at the block's current depth and its left edge. A line with no inline
      /// width yet takes the block's content width before leaders are expanded and the words are
      /// aligned.
      /// </summary>
      public override void spaceOut( RenderingContext rc, FOBlock block, FOLine line, bool treat_as_last_line )
      {
         int left_edge = 0;
         int top_edge = block.cumulative_block_progression_dimension;
         line.allocation_offset_left_edge = left_edge;
         line.allocation_offset_top_edge = top_edge;
         if ( line.allocation_inline_progression_dimension == 0 )
         {
            line.allocation_inline_progression_dimension = line.content_inline_progression_dimension = block.content_inline_progression_dimension;
         }

         // Uses the block's content width, not the line's own, as the width to align within.
         line.expandLeadersThenAlignThenPositionWords( _rc, block.content_inline_progression_dimension, treat_as_last_line );
      }

      /// <summary>
      /// Returns property 93 resolved to millipoints for word. Every shift kind in the switch takes
      /// the same getMps value.
      /// </summary>
      public static int calculateBaselineShift( ObjectWithAttributes word, ILogicalFontRO font, float fontSize )
      {
         BaselineShiftProperty bs = (BaselineShiftProperty)word.@get( (short)93 );
         eBaselineShift offset_base = bs.getShift();
         int calculated_baseline_shift = 0;
         bool shift_is_relative = false;
         switch ( offset_base )
         {
            case eBaselineShift.baseline:
               calculated_baseline_shift = word.@get( (short)93 ).getMps( word );
               break;
            case eBaselineShift.subscript:
               calculated_baseline_shift = word.@get( (short)93 ).getMps( word );
               break;
            case eBaselineShift.superscript:
               calculated_baseline_shift = word.@get( (short)93 ).getMps( word );
               break;

            case eBaselineShift.length:
            default:
               calculated_baseline_shift = word.@get( (short)93 ).getMps( word );
               break;
         }
         if ( shift_is_relative )
         {
            calculated_baseline_shift = (int)( calculated_baseline_shift * fontSize );
         }

         return calculated_baseline_shift;
      }
   }

   /// <summary> Calculates line height using the natural font-height. </summary>
   internal class LineStacker4FontHeight:
      LineStacker4
   {
      public LineStacker4FontHeight( RenderingContext rc )
         : base( rc )
      {
      }

      /// <summary>
      /// The line is always exactly the line height, whatever its content. Inlines get the block
      /// font's metrics and a baseline at half-leading plus block ascender.
      /// </summary>
      public override void stackImpl( RenderingContext rc, FOBlock block, FOLine line )
      {
         int sum = 0;
         string align = null;
         // Set before the loop; nothing in the loop changes it.
         line.allocation_block_progression_dimension = _line_height;
         foreach ( InlineLevelNode fo in line )
         {
            fo.ascender = _block_ascender;
            fo.descender = _block_descender;
            fo.offset_to_bottom_of_text = _half_leading + _block_ascender;

            height_source source = fo.getHeightSource();
            switch ( source )
            {
               default:
                  break;
               // Calculated-height inlines keep the block baseline but get their own ascender and
               // descender. For "middle" alignment the ascender is half the height and the
               // descender its negation.
               case height_source.calculate:
                  sum = fo.recalculateBlockProgressionDimension();
                  align = fo.@get( (short)92 ).getString( fo );
                  if ( "middle".Equals( align ) )
                  {
                     fo.ascender = sum / 2;
                     fo.descender = -sum / 2;
                  }
                  else
                  {
                     fo.ascender = sum;
                     fo.descender = 0;
                  }
                  break;
            }
         }

      }
   }

   /// <summary> Calculates line height using the natural font-height, the max height if the font. </summary>
   internal class LineStacker4MaxHeight:
      LineStacker4
   {
      public LineStacker4MaxHeight( RenderingContext rc )
         : base( rc )
      {
      }

      /// <summary>
      /// Lets tall content grow the line, but never below the line height. An empty line, or one
      /// measuring 0, gets the plain line height.
      /// </summary>
      public override void stackImpl( RenderingContext rc, FOBlock block, FOLine line )
      {
         int l_Max = getMaxBox( rc, line );
         if ( l_Max == 0 )
         {
            line.allocation_block_progression_dimension = _line_height;
            return;
         }

         // Example: half-leading 1200 and a maximum of 15000 give 17400. With a negative
         // half-leading of -1000 and 12000, the result is 10000, which the next check lifts to the
         // line height.
         line.allocation_block_progression_dimension = _half_leading * 2 + l_Max;

         if ( line.allocation_block_progression_dimension < _line_height )
         {
            line.allocation_block_progression_dimension = _line_height;
         }

         if ( line.allocation_block_progression_dimension < 0 )
         {
            line.allocation_block_progression_dimension = _line_height;
         }
      }
   }

   /// <summary> Calculates line height using line height if > natural font-height, the  max height if the > natural font-height </summary>
   internal class LineStacker4LineHeight:
      LineStacker4
   {
      public LineStacker4LineHeight( RenderingContext rc )
         : base( rc )
      {
      }

      /// <summary>
      /// The line height follows the content or the block font size, whichever is larger, plus the
      /// leading. This height is not clamped to the line height.
      /// </summary>
      public override void stackImpl( RenderingContext rc, FOBlock block, FOLine line )
      {
         int l_Max = getMaxBox( rc, line );
         // Example: a 12pt block gives 12000, so content measuring 11000 still yields 12000. With
         // half-leading 1200 the line is 14400.
         l_Max = Math.Max( _block_font_size, l_Max );

         line.allocation_block_progression_dimension = _half_leading * 2 + l_Max;
      }
   }

   /// <summary>
   /// Maps the line's stacking-strategy value to one of the three stackers, obtained from the
   /// rendering context.
   /// </summary>
   internal abstract class LineStacker4Factory
   {
      public static LineStacker make( RenderingContext rc, FOLine line )
      {
         // Compared exactly against the three LineStackingStrategies constants, so a value in any
         // other case falls through to the warning.
         string yname = line.@get( (short)107 ).getString( line );
         if ( LineStackingStrategies.FONT_HEIGHT.Equals( yname ) )
         {
            return rc.getLineStacker4FontHeight000();
         }
         else if ( LineStackingStrategies.LINE_HEIGHT.Equals( yname ) )
         {
            return rc.getLineStacker4LineHeight000();
         }
         else if ( LineStackingStrategies.MAX_HEIGHT.Equals( yname ) )
         {
            return rc.getLineStacker4MaxHeight000();
         }
         // Any other value, including an empty one, is reported and treated as max-height.
         Logger.getLogger().warning( "element has invalid value for " + Ids.names[107] + " '" + yname + "' should be one of (" + LineStackingStrategies.FONT_HEIGHT + "," + LineStackingStrategies.LINE_HEIGHT + "," + LineStackingStrategies.MAX_HEIGHT + "), using " + LineStackingStrategies.MAX_HEIGHT );
         return rc.getLineStacker4MaxHeight000();
      }
   }
}
