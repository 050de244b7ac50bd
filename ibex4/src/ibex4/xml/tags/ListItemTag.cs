/*
 * Creates an FOListItem and adds it to the nearest FOListBlock ancestor, or to none when there is
 * no such ancestor. When the item ends in strict mode, it must already hold both a label and a
 * body, which the label and body tags attach as they are processed. Otherwise an IbexException
 * stops the run. Outside strict mode a missing part is accepted silently.
 */
using ibex4.exceptions;
using ibex4.renderer;
using ibex4.logical;
using ibex4.formattingobjects;

namespace ibex4.xml.tags
{
   internal class ListItemTag:
      AbstractBlockTag
   {
      protected override BlockLevelNode makeBlock( RenderingContext rc, XMLContext context, ibex4.collections.GenericMap attrs )
      {
         return new ibex4.formattingobjects.FOListItem( rc );
      }

      public override void attachChildObjectToParent( XMLContext context, BlockLevelNode block )
      {
         ObjectWithAttributes o;
         o = block.getParent();
         while ( o != null )
         {
            if ( o is ibex4.formattingobjects.FOListBlock )
            {
               ibex4.formattingobjects.FOListBlock t = (ibex4.formattingobjects.FOListBlock)o;
               t.add( (FOListItem)block );
               return;
            }
            o = o.getParent();
         }
      }

      /// <summary>
      /// Runs when the item closes, so its children have been attached. Base handling runs only if
      /// both checks pass.
      /// </summary>
      protected override void preEnd( RenderingContext rc, XMLContext context, BlockLevelNode block )
      {
         // check list item label and body here
         if ( rc.Settings.Strict )
         {
            if ( block is FOListItem )
            {
               FOListItem item = (FOListItem)block;
               if ( item.getLabel() == null )
               {
                  throw new IbexException( "list-item at " + item.getXMLLocation() + " must have a list-item-label" );
               }
               if ( item.getBody() == null )
               {
                  throw new IbexException( "list-item at " + item.getXMLLocation() + " must have a list-item-body" );
               }
            }
         }

         base.preEnd( rc, context, block );
      }
   }
}
