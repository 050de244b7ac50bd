/*
 * Picks the table-and-caption variant from the raw caption-side attribute.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.tableandcaption;
using ibex4.renderer;

namespace ibex4.xml.tags
{
   internal class TableAndCaptionTag:
      AbstractBlockTag
   {
      protected override BlockLevelNode makeBlock( RenderingContext rc, XMLContext context, ibex4.collections.GenericMap attrs )
      {
         // The default covers null attributes, a missing key and any value other than exactly
         // "start", "end" or "after".
         string side = "before";
         if ( attrs != null
              && attrs.ContainsKey( "caption-side" ) )
         {
            side = attrs.getString( "caption-side" );
         }
         if ( "start".Equals( side ) )
         {
            return new FOTableAndCaption_Start( rc );
         }
         else if ( "end".Equals( side ) )
         {
            return new FOTableAndCaption_End( rc );
         }
         else if ( "after".Equals( side ) )
         {
            return new FOTableAndCaption_After( rc );
         }
         return new FOTableAndCaption_Before( rc );
      }
   }
}
