/*
 * Creates the label of a list item and warns when property 87 is missing; the message names it
 * end-indent. It then sets the label on the nearest enclosing FOListItem.
 */
using ibex4.logging;
using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.logical;

namespace ibex4.xml.tags
{
   internal class ListItemLabelTag:
      AbstractBlockTag
   {
      protected override void checkAttributesAndConfigure( BlockLevelNode block )
      {
         if ( !block.getHasProperty( 87 ) )
         {
            Logger.getLogger().warning( "fo:list-item-label at " + block.getXMLLocation() + " has no end-indent attribute, will overlap fo:list-item-body, usually end-indent='label-end()'" );
         }
      }

      protected override BlockLevelNode makeBlock( RenderingContext rc, XMLContext context, ibex4.collections.GenericMap attrs )
      {
         return new ibex4.formattingobjects.FOListItemLabel( rc );
      }

      public override void attachChildObjectToParent( XMLContext context, BlockLevelNode block )
      {
         // A label nested inside an FOListItemBody is reported but still attached to the
         // FOListItem above that body. With no FOListItem ancestor, the label is left unattached.
         ObjectWithAttributes o = block.getParent();
         while ( o != null )
         {
            if ( o is ibex4.formattingobjects.FOListItem )
            {
               ibex4.formattingobjects.FOListItem li = (ibex4.formattingobjects.FOListItem)o;
               // ListItemBodyTag checks this label when its body arrives, so a label attached
               // after the body still triggers that tag's warning.
               li.setLabel( (ibex4.formattingobjects.FOListItemLabel)block );
               return;
            }
            else if ( o is ibex4.formattingobjects.FOListItemBody )
            {
               Logger.getLogger().warning( context.getXMLLocation() + " found an fo:list-item-label contained in an fo:list-item-body, fo:list-item-label should be child of fo:list-item" );
               o = o.getParent();
            }
            else
            {
               o = o.getParent();
            }
         }
      }
   }
}
