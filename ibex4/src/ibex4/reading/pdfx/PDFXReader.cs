/*
 * Reads the PDF/X part of the intermediate format. The "pdfx" element is mapped to
 * PDFXEventHandler, iteration uses iform's PDF/X iterator, and finished reports true once a
 * PDFXNode is reached.
 */
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.reading.pdfx
{
	/// <summary>Summary description for PDFXReader.</summary>
	internal class PDFXReader : XMLEventReader
	{

		public PDFXReader() : base()
		{
			_eventMap.Add("pdfx", new PDFXEventHandler());
		}

		protected override IFIterator getIterator(IntermediateFormat iform)
		{
			return iform.getPDFXIterator();
		}

		protected override bool finished(ObjectWithAttributes node)
		{
			return node is PDFXNode;
		}
	}
}
