using ibex4.collections;
using ibex4.utils;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.xml.tags
{
    /// <summary>
    /// A Tag is an abstract representation of a FO tag, which determines what happens start, during 
    /// and when ending - You can think of a tag class as an IDE does, when it shows you a tree of all
    /// the tags in the file.
    /// </summary>
    abstract class Tag
    {
        /// <summary>
        /// Called by the parser when it encounters the opening tag of an element and has collected the attributes
        /// </summary>
        /// <param name="context">The context in which the tag is being started</param>
        /// <param name="attrs">The attributes collected</param>
        public abstract void start(RenderingContext rc, XMLContext context, GenericMap attrs);

        /// <summary>
        /// Called by the parser when it encounters the closing tag for an element
        /// </summary>
        /// <param name="context">The context in which the tag is being ended</param>
        public virtual void end(RenderingContext rc, XMLContext context)
        {
            context.pop();
        }

        /// <summary>
        /// Appends an inline to the nearest text destination open on the context stack, after the
        /// text and inlines already there.
        /// </summary>
        public static void appendInlineToCurrentTextDestination(XMLContext context, ibex4.formattingobjects.inline.InlineLevelNode node)
        {
            ibex4.interfaces.ITextDestination destination = context.getTextDestination();
            if (destination != null)
            {
                destination.push_back(node);
            }
        }
    }
}
