/*
 * Base for word-like inline nodes that turn the text runs they produced into placement records on
 * an annotation. Runs gathered in _text_objects_created_by_this_word are read by
 * generatePlacementRecords, which then clears the list so a later call does not add the same
 * records twice. Width is recomputed only for an empty word, and the auto-width data comes from
 * specified widths alone.
 */
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects.inline
{
    abstract class WordBase : InlineLevelNode
    {
        protected GenericList _text_objects_created_by_this_word;

        public WordBase(RenderingContext rc) : base(rc){ }
        public WordBase(RenderingContext rc, float fs, LogicalPage page) : base(rc)
        {
            setFontSize(fs);
        }
        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
        {
            if (empty())
                recalculateWidth();
        }
        public virtual bool getShouldCreateTextObject(RenderingContext rc) { return true; }

        public virtual IPDFWriter getWriter() { return WriterFactory.wordWriter; }
        
        /// <summary>
        /// Each run whose area height minus its before offset is positive yields one record with
        /// that reduced height; example: height 1200 and before offset 200 give 1000, while an
        /// offset of 1200 or more gives no record. A null annotation returns without clearing the
        /// runs.
        /// </summary>
        public virtual void generatePlacementRecords(RenderingContext rc, Annotation anno)
        {
            if (anno == null || GenericList.empty(_text_objects_created_by_this_word))
                return;
            int height;
            PlacementRecord pr;
            foreach (Run run in _text_objects_created_by_this_word)
            {
                height = run.getSourceAreaHeightMps() - run.getLocalSpaceBeforeOffset();
                if (height > 0)
                {
                    pr = new PlacementRecord(run.getLocalSpaceStartOffset(), run.getLocalSpaceBeforeOffset(), run.getCachedFontSize(),
                        run.getSourceAreaWidthMps(), run.getSourceAreaHeightMps() - run.getLocalSpaceBeforeOffset(), run.getTransformToStartOfRun());
                    anno.addPlacementRecord(pr);
                }
            }
            _text_objects_created_by_this_word.clear();
        }
        public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
        {
            AutoData ad = new AutoData();
            if (checkForSpecifiedWidths(ad))
                return ad;
            return ad; // there ain't any adaptation that can reduce the width of a TextArea
        }
        public override void accept(IVisitor visitor) // example of Visitor Pattern
        {
            visitor.push(this);
            visitor.visit(this);
            visitor.pop();
        }
    }
}
