/*
 * Creates the body of a list item and checks that property 86 is present; the warning text calls
 * it start-indent. It then hooks the body onto the nearest enclosing FOListItem. A warning is
 * logged if no label has been set yet, because a label is expected to be attached first.
 */
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.xml.tags
{
   internal class ListItemBodyTag:
      AbstractBlockTag
   {
      protected override void checkAttributesAndConfigure( BlockLevelNode block )
      {
         if ( !block.getHasProperty( 86 ) )
         {
            Logger.getLogger().warning( "fo:list-item-body at " + block.getXMLLocation() + " has no start-indent attribute, will overlap fo:list-item-label, usually start-indent='body-start()'" );
         }
      }

      protected override BlockLevelNode makeBlock( RenderingContext rc, XMLContext context, ibex4.collections.GenericMap attrs )
      {
         return new ibex4.formattingobjects.FOListItemBody( rc );
      }

      public override void attachChildObjectToParent( XMLContext context, BlockLevelNode block )
      {
         ObjectWithAttributes o;
         o = block.getParent();
         // Walks up the parents to the first FOListItem. If there is none, the body stays
         // unattached and nothing is logged.
         while ( o != null )
         {
            if ( o is ibex4.formattingobjects.FOListItem )
            {
               ibex4.formattingobjects.FOListItem li = (ibex4.formattingobjects.FOListItem)o;
               if ( li.getLabel() == null )
               {
                  Logger.getLogger().warning( context.getXMLLocation() + " an fo:list-block should contain an fo:list-item-label before the fo:list-item-body, this is a warning only, output will still be correct" );
               }
               // A second body in the same item replaces the first through setBody.
               li.setBody( (ibex4.formattingobjects.FOListItemBody)block );
               return;
            }
            o = o.getParent();
         }
      }
   }
}
