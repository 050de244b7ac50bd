/*
 * Supplies an FOListBlock as the block object that AbstractBlockTag builds for this element. All
 * other handling is inherited.
 */
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.xml.tags
{
   internal class ListBlockTag:
      AbstractBlockTag
   {
      protected override BlockLevelNode makeBlock( RenderingContext rc, XMLContext context, ibex4.collections.GenericMap attrs )
      {
         return new ibex4.formattingobjects.FOListBlock( rc );
      }
   }
}
