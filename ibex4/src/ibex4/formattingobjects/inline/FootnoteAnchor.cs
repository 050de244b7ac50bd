/*
 * Zero-width inline node standing in for a footnote anchor on a line. It reports its owner's
 * footnote number, writes nothing through NoWriter, and brackets its visit with push and pop.
 */
using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.collections;
using ibex4.interfaces;

namespace ibex4.formattingobjects.inline
{
	internal class FootnoteAnchor : InlineLevelNode, IPDFWritable
	{

		private FOInlineFootnoteAnchor m_owner;

		public FootnoteAnchor(RenderingContext rc, FOInline owner) : base(rc)
		{
			// Any other FOInline owner is ignored, leaving m_owner null.
			if (owner is FOInlineFootnoteAnchor) {
				m_owner = (FOInlineFootnoteAnchor)owner;
			}
        }

        public override void accept(IVisitor visitor) {
            visitor.push(this);
            visitor.visit(this);
            visitor.pop();
        }

        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine) {
      	    this.allocation_inline_progression_dimension = 0;
        }

		public int getFootnoteNumber()
		{
			// Without a footnote-anchor owner the number is 0.
			if (m_owner == null) {
				return 0;
			}
			return m_owner.getFootnoteNumber();
		}

		public IPDFWriter getWriter()
		{
			return new NoWriter();
		}

    }
}
