using xslfo.interfaces;
using xslfo.renderer;
using torbera.logging;

namespace xslfo.formattingobjects
{
	/// <summary>
	/// A specialised block for rendering footnotes
	/// Must contain 1 FN Body
	/// </summary>
	internal class FOFootnote:CompositeBlockWhichIsNotTextContainer
	{
		//Class attribute to keep track of the number of footnotes
		private static int _numberBase;

		//Instance attribute - number of this footnote
		private int _number;

		//Pending flag for each footnote object
		private bool _pending;


		/// <summary>
		/// The counter is static and shared by every footnote in the process, and it wraps to zero
		/// once it passes 100000, so numbers are unique only within that range. It is not
		/// synchronised.
		/// </summary>
		public FOFootnote(RenderingContext rc):base(rc)
		{
			if(_numberBase > 100000)
				_numberBase = 0;

			// Post-increment: the first footnote gets 0, the next 1.
			_number = _numberBase++;
		}

		public void setPendingFromPreviousPageFlag(bool arg)
		{
			_pending = arg;
		}

		public bool getPendingFromPreviousPage()
		{
			return _pending;
		}

		public int getFootnoteNumber()
		{
			return _number;
		}

		//Add a footnote body 
		public void setBody(FOFootnoteBody f)
		{
			add(f);
		}
		
		/// <summary>
		/// indicates if this FOFootnote may have text written
		/// in it, or if it is something more complex.
		/// </summary>
		public override bool isTextDestination()
		{
			return false;
		}
		
		public override FOBlock getFirstChildForSpaceResolution()
		{
			// The cast assumes the first child is always a footnote body; any other child type
			// throws InvalidCastException.
			FOFootnoteBody child = (FOFootnoteBody)base.getFirstChildForSpaceResolution();
			// Space resolution looks through the body to its first block, because the body adds no
			// space of its own.
			return ((child == null) ? null : child.getFirstChildForSpaceResolution());
		}

		public override FOBlock getLastChildForSpaceResolution()
		{
			// Same as above for the last child; an empty footnote yields null.
			FOFootnoteBody child = (FOFootnoteBody)base.getLastChildForSpaceResolution();
			return ((child == null) ? null : child.getLastChildForSpaceResolution());
		}
	}
}
