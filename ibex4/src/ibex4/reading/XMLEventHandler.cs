/*
 * Base for per-element handlers: OnStart does nothing by default, and OnEnd pops one context
 * entry, so overriding OnStart should push exactly one.
 */
using ibex4.xml;
using ibex4.renderer;

namespace ibex4.reading {
    internal abstract class XMLEventHandler {

        public virtual void OnStart(RenderingContext rc, XMLEvent ev) {

        }

        public virtual void OnEnd(RenderingContext rc, XMLContext context) {
            context.pop();
        }
    }
}
