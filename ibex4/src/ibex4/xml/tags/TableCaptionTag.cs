using ibex4.renderer;
using ibex4.logical;
using ibex4.formattingobjects;

namespace ibex4.xml.tags
{
   /// <summary>
   /// Creates an FOTableCaption and sets it as the caption of the nearest FOTableAndCaption
   /// ancestor. Without one, the caption is built but not attached to anything.
   /// </summary>
   internal class TableCaptionTag:
      AbstractBlockTag
   {
      protected override BlockLevelNode makeBlock( RenderingContext rc, XMLContext context, ibex4.collections.GenericMap attrs )
      {
         return new ibex4.formattingobjects.tables.FOTableCaption( rc );
      }

      public override void attachChildObjectToParent( XMLContext context, BlockLevelNode block )
      {
         ObjectWithAttributes o;
         o = block.getParent();
         while ( o != null )
         {
            if ( o is ibex4.formattingobjects.tableandcaption.FOTableAndCaption )
            {
               ibex4.formattingobjects.tableandcaption.FOTableAndCaption t = (ibex4.formattingobjects.tableandcaption.FOTableAndCaption)o;
               // setCaption is called each time, so a later caption in the same container replaces
               // an earlier one.
               t.setCaption( (ibex4.formattingobjects.tables.FOTableCaption)block );
               return;
            }
            o = o.getParent();
         }
      }
   }
}
