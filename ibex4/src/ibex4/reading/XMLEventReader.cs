/*
 * Drives a pull-style read of one section of the intermediate format. A subclass supplies the
 * iterator and registers handlers in _eventMap under element local names. Elements in the FO or
 * ibex namespace that have a handler get OnStart and OnEnd calls. Any other element is logged and
 * gets a placeholder ObjectWithAttributes pushed on start and popped on end, so the context stays
 * balanced. finished lets a subclass stop at an end tag, and characters receives text.
 */
using System;
using System.Collections;
using ibex4.intermediateformat;
using ibex4.renderer;
using ibex4.xml;
using ibex4.logical;
using ibex4.logging;
using ibex4.constants;
using ibex4.utils.helpers;

namespace ibex4.reading {
    internal abstract class XMLEventReader {
        protected XMLEventMap _eventMap = new XMLEventMap();

        protected abstract IFIterator getIterator(IntermediateFormat iform);


        /// <summary>
        /// The default never stops early, so reading continues until the iterator is exhausted.
        /// </summary>
        protected virtual bool finished(ObjectWithAttributes node) {
            return false;
        }

        protected virtual void characters(RenderingContext rc, XMLContext context, string text) {}

        public void create(RenderingContext rc) {
            XMLContext context = new ibex4.xml.XMLContext();
            context.xml_depth = 0;
            context.document = (FODocument_Implementation) rc.getDocument();

            Stack xml_if_stack = new Stack();

            IntermediateFormat iform = rc.getIntermediateFormat();
            IFIterator itr = getIterator(iform);
            // With no iterator the reader returns without reading or closing anything.
            if (itr == null) {
                return;
            }
            context.current_itr = itr;

            // A single XMLEvent is reused for every handled start element, with attrs and context
            // overwritten before each OnStart call.
            XMLEvent ev = new ibex4.reading.XMLEvent();
            ev.iterator = itr;

            bool is_finished = false;
            String uri = null;


            while (!is_finished && itr.read()) {
                node_type nt = itr.getType();
                XMLEventHandler evhandler = null;
                String name = itr.getName();
                if (nt == node_type.start_element || nt == node_type.end_element) {
                    uri = itr.getNamespaceURI();
                    // Handlers are looked up by local name only after the namespace check, so a
                    // same-named element in another namespace falls to the unhandled path.
                    if (iform.getIsFONamespace(uri) || iform.getIsIbexNamespace(uri)) {
                        evhandler = (XMLEventHandler) this._eventMap[name];
                    }
                }
                switch (nt) {
                    case node_type.start_element:
                        context.xml_depth++;
                        if (evhandler != null) {
                            ev.attrs = itr.getAttributes();
                            // A missing attribute set becomes the shared empty map, so handlers
                            // can read attributes without a null check.
                            if (ev.attrs == null) {
                                ev.attrs = ibex4.collections.GenericMap.EMPTY;
                            }
                            ev.context = context;
                            evhandler.OnStart(rc, ev);
                        }
                        else {
                            if (!StringHelper.empty(uri)) {
                                Logger.getLogger().info("unhandled element:" + uri + ":" + name);
                            }
                            else {
                                Logger.getLogger().info("unhandled element:" + name);
                            }
                            context.push(new ObjectWithAttributes(rc));
                        }
                        break;
                    case node_type.end_element:
                        context.xml_depth--;
                        // finished is tested on the top node before anything is popped. The end
                        // tag that stops the loop leaves that node on the context, and its
                        // handler's OnEnd is not called.
                        ObjectWithAttributes node = ev.context.peek();
                        if (finished(node)) {
                            is_finished = true;
                        }
                        else {
                            if (evhandler != null) {
                                evhandler.OnEnd(rc, context);
                            }
                            else {
                                // The placeholder pushed for an unhandled start is popped here.
                                context.pop();
                            }
                        }
                        break;
                    case node_type.characters:
                        String text = itr.getCharacters();
                        characters(rc, context, text);
                        break;
                }
            }
            if (itr != null) {
                itr.close();
            }
        }
    }
}
