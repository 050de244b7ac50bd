/*
 * Abstract base for PDF font dictionaries. It wraps a logical font and sets /Type /Font. It
 * derives the unique name as a PDF name, with a leading slash, from the logical font. By default
 * it renders itself as one RenderedObject. Subclasses supply the base font name and may override
 * render to queue more objects.
 */
using System;

using torbera.destinations.pdf.primitives;
using torbera.interfaces;
using xslfo.renderer;
using xslfo.areatree;
using xslfo.collections;

using xslfo.fonts;
using torbera;
using torbera.fonts;

namespace torbera.destinations.pdf.fonts
{
	/// <summary>
	/// Summary description for Font.
	/// </summary>
	internal abstract class Font : PDFDictionary, ICloneable, IFont
	{
		private ILogicalFont		logical_;
		
		public Font(ILogicalFont logical) : base()
		{
			logical_ = logical;
			addEntry(Names.TYPE, Names.FONT);
		}

		public abstract string getBaseFont();

		public ILogicalFont	getLogical()
		{
			return this.logical_;
		}

		public string getUniqueName()
		{
			return "/" + logical_.getUniqueName();
		}

		/// <summary>
		/// The returned list is appended to the catalog's unwritten objects, so every object a
		/// subclass adds here gets written.
		/// </summary>
		public virtual GenericList render(RenderingContext rc)
		{
			GenericList gl = new GenericList();
			gl.Add(new RenderedObject(rc, this));
			return gl;
		}

		public override object Clone()
		{
			Font	f = (Font)base.Clone();

			return f;
		}
	}
}
