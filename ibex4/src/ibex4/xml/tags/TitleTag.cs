using ibex4.renderer;
using ibex4.collections;

namespace ibex4.xml.tags
{
   /// <summary>
   /// Consumes the element and all its content at start, so nothing inside it reaches the output.
   /// </summary>
   internal class TitleTag:
      Tag
   {
      public override void start( RenderingContext rc, XMLContext context, GenericMap attrs )
      {
         context.current_itr.skipRestOfCurrentElement();
      }
   }
}
