/*
 * Draws a leader word on a PDF page according to its leader style, after writing its borders. Dots
 * become a list of words that each write themselves, dashes and rules become segment lists, and
 * space draws nothing. Without a page or rendering context nothing is drawn.
 */
using System;
using xslfo.collections;
using xslfo.constants;
using torbera.destinations.pdf;
using xslfo.destinations.pdf.leaderwriters;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.logical.blocks;
using xslfo.properties;
using xslfo.utils;
namespace xslfo.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for PDFFOLeaderWordWriter.
	/// </summary>
	internal class PDFFOLeaderWordWriter: PDFFOWordWriter
	{

		public override void write(PDFPage page, Object obj)
		{
			if(obj == null || page == null)
				return;
			FOWordLeader word = (FOWordLeader)obj;
			writeBorders(page, word);
			eLeaderStyle style = word.getStyle();
			SegmentListHolder slh = null;
			xslfo.renderer.RenderingContext rc = page.getRC();
			if(rc == null)
				return;
			
			
			switch(style)
			{
				case eLeaderStyle.dots:
				{
					
					GenericList wgs = DotFactory.getWritableGraphics(word, rc, page.getLogical());
					foreach(FOWord w in wgs)
					{
						w.write(page);
					}
					break;
				}
				case eLeaderStyle.space:
				{
					break;
				}
				case eLeaderStyle.dashes:
				{
					slh = DashFactory.getWritableGraphics(word, rc);
					if(slh == null)
						break;
					slh.write(page);
					break;
				}
				case eLeaderStyle.double_line:
				{
					slh = RuleFactory.getWritableGraphics(word, rc, true);
					if(slh == null)
						break;
					slh.write(page);
					break;
				}
				// Any style not matched above goes to the rule factory with false; double_line is
				// the only case that passes true.
				default:
				{
					slh = RuleFactory.getWritableGraphics(word, rc, false);
					if(slh == null)
						break;
					slh.write(page);
					break;
				}
			}
		}
	}
}
