/*
 * An inline that marks where a footnote is cited. It stores the footnote's number and, as a word
 * factory, turns it into a footnote-anchor word on the rendering context's current page. A
 * separate flag records whether the anchor has content.
 */
using System;

using xslfo.renderer;
using xslfo.interfaces;

namespace xslfo.formattingobjects
{
	/// <summary>
	/// FOInlineFootnoteAnchor class.
	/// </summary>
	internal class FOInlineFootnoteAnchor:FOInline,IWordFactory_WordHasText
	{
		//footnote number for this anchor
		private int _footnoteNumber;
		
		/// <summary>
		/// Starts false; only setHasContent changes it.
		/// </summary>
		private bool _hasContent;
		
		public FOInlineFootnoteAnchor(RenderingContext rc,int number):base(rc)
		{			
			_footnoteNumber = number;
		}

		public FOInlineFootnoteAnchor(RenderingContext rc,String str,int number):base(rc,str)
		{
			_footnoteNumber = number;
		}

		public int getFootnoteNumber()
		{
			return _footnoteNumber;
		}

		public FOWord make(float fontSize,RenderingContext rc)
		{
			
			// A new word is built on each call, so each one carries the page that is current at
			// that moment.
			FOWord wd = new FOWordFootnoteAnchor(rc,fontSize,rc.getCurrentPage(),_footnoteNumber);
			return wd;
		}

		public void setHasContent(bool arg)
		{
			_hasContent = arg;
		}

		public bool hasContent()
		{
			return _hasContent;
		}
	}
}
