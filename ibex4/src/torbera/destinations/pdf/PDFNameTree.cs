/*
 * Collects named entries as a map from each name to a small dictionary whose D entry holds the
 * given array, then turns them into PDF objects. makePDFObjects numbers each entry dictionary and
 * queues it ahead of the tree itself. writeAsPDF then lists name and reference pairs under the
 * Names key, so the entries need their numbers from makePDFObjects before the tree is written.
 */
using System.Collections;

using xslfo.logical;
using xslfo.renderer;
using xslfo.collections;
using torbera.destinations.pdf.primitives;

namespace torbera.destinations.pdf
{
	/// <summary>
	/// A name tree mapping names to destination dictionaries.
	/// </summary>
	internal class PDFNameTree : PDFDictionary
	{
		GenericMap _names;
		PrimitiveArrayExpandable pairs_;
		PDFDocumentBase document_;

		public PDFNameTree(PDFDocumentBase doc) : base(0)
		{
			document_ = doc;
		}

		public void makePDFObjects(RenderingContext rc, GenericList objs)
		{
			if (_names != null)
			{
				foreach (DictionaryEntry entry in _names)
				{
					PDFObject obj = (PDFObject) entry.Value;
					obj.setNumberIfZero(rc.getObjectNumberer());
					objs.Add(new RenderedObject(rc, obj));
				}
			}
			// The tree is queued after its entries even when it has none; in that case writeAsPDF
			// adds no Names entry.
			objs.Add(new RenderedObject(rc, this));
		}

		public void addEntry(string name, PrimitiveArrayExpandable array)
		{
			if (_names == null)
			{
				_names = new GenericMap();
			}
			PDFDictionary dict = new PDFDictionary();
			dict.addEntry(Names.D, array);
			// Assigning by index means a repeated name replaces the earlier dictionary rather than
			// adding a second entry.
			_names[name] = dict;
		}

		public override void writeAsPDF(RenderingContext rc)
		{
			if (_names != null)
			{
				if (pairs_ == null)
				{
					pairs_ = new PrimitiveArrayExpandable();
				}
				base.addEntry(Names.NAMES, pairs_);
				foreach (DictionaryEntry entry in _names)
				{
					string name = (string) entry.Key;
					PDFDictionary dict = (PDFDictionary) entry.Value;
					// Each name is followed by an indirect reference to its dictionary, giving the
					// flat key, value, key, value layout of a name tree's Names array.
					pairs_.add(PrimitiveFactory.makeString(name, document_, this));
					pairs_.add(new IndirectReference(dict));
				}
			}
			base.writeAsPDF(rc);
		}
	}
}
