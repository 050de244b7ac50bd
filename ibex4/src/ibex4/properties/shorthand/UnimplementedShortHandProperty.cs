/*
 * Base for shorthand handlers that expand nothing: createRealProperties logs a severe message
 * naming the handler and adds no attributes.
 */
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    internal abstract class UnimplementedShortHandProperty : ShortHandPropertyExpander
    {
        public override void createRealProperties(RenderingContext rc,ObjectWithAttributes container,System.String font)
        {
            Logger.getLogger().severe("The shorthand property handler '"+this.getName()+"' is not implemented");
        }
    }
}
