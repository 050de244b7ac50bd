using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.layout;
using ibex4.collections;
using ibex4.interfaces;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// This is put in front of a non-visible object, as it breaks a paragraph element with masses of 
    /// white-space around it to force a line.
    /// 
    /// Another more stream-lined (but unconnected event means there's a zero-width linebreak), allows 
    /// floats after non-linebreaking whitespace to not be placed.
	/// </summary>
	internal class LineCreationTrigger : InlineLevelNode, IPDFWritable
	{
		public LineCreationTrigger(RenderingContext rc) : base(rc)
		{
		}

        /// <summary>
        /// Empty AutoData, so the trigger adds nothing to minimum or maximum width calculations.
        /// </summary>
        public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth) {
            AutoData autoData = new AutoData();
            return autoData;
        }

		public IPDFWriter getWriter()
        {
			// Writes nothing to the PDF.
			return new NoWriter();
        }

		public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
        {
			// Zero width, so it can force a line without shifting any text.
			this.allocation_inline_progression_dimension = 0;
        }

		public override void accept(IVisitor visitor)
        {
			visitor.push(this);
			visitor.visit(this);
			visitor.pop();
        }
    }
}
