/*
 * Builds the PDF link annotation for a hyperlink. It computes one rectangle enclosing every placed
 * text record. When the source is an FOWord inside a basic link with a non-empty URL, it adds a
 * border and an action: remote links get a URI action, and other links get a Launch action that
 * points to a separate file-spec dictionary. Action objects go into objs before the annotation,
 * and the annotation is added only when it has a source.
 */
using System;
using xslfo.renderer;
using xslfo.collections;
using xslfo.formattingobjects;
using xslfo.logical;
using torbera.destinations.pdf.primitives;

namespace torbera.destinations.pdf {
	/// <remarks>
	/// Class for PDF Hyperlink
	/// </remarks>
	internal class HyperlinkObject : Annotation, torbera.interfaces.IWriteable, torbera.interfaces.IHasSource {
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_number">The number of the hyperlink to be added to the generic pdf object</param>
		public HyperlinkObject(int _number) : base(_number) {
		}
			
		public override void makePDFObjects(RenderingContext rc, GenericList objs) {
			addEntry(Names.SUBTYPE, Names.LINK);
			// All three entries stay zero unless the debug flag sets them to 1.
			int[] border_array = new int[3];
			// Stays 0,0,0,0 when there are no text records.
			float[] lls_and_urs_array = new float[] {0,0,0,0};
			GenericList list = getTextObjects();
			if (list != null) {
				bool first = true;
				foreach (PlacementRecord rec in list) {
					float x1 = rec.getSourceWordX();
					float x2 = x1 + rec.getSourceAreaWidthMps()/1000.0f;
					// The word Y is the top edge, so the bottom is Y minus the height divided by
					// 1000; e.g. Y 700 and height 12000 give y1 688.
					float y2 = rec.getSourceWordY();
					float y1 = y2 - rec.getSourceAreaHeightMps()/1000.0f;
					if (first) {
						first = false;
						lls_and_urs_array[0]=x1;
						lls_and_urs_array[1]=y1;
						lls_and_urs_array[2]=x2;
						lls_and_urs_array[3]=y2;
					} else {
						// Each later record can only widen the rectangle, so the result is the
						// union of all records.
						lls_and_urs_array[0]=Math.Min(lls_and_urs_array[0],x1);
						lls_and_urs_array[1]=Math.Min(lls_and_urs_array[1],y1);
						lls_and_urs_array[2]=Math.Max(lls_and_urs_array[2],x2);
						lls_and_urs_array[3]=Math.Max(lls_and_urs_array[3],y2);
					}
				}
			}
			
			PrimitiveArrayOfFloats lls_and_urs_primitive = new PrimitiveArrayOfFloats(lls_and_urs_array);
			addEntry(Names.RECT, lls_and_urs_primitive);
			
			/* get source of this hyperlink */
			xslfo.logical.ObjectWithAttributes src = getSource();
			string url = "";
			bool remote = true;
			if (src != null) {
				if (src is FOWord) {
					// Sources that are not words inside a basic link leave url empty, so no border
					// or action is added, but the annotation is still written.
					FOWord fow = (FOWord)src;
					if (fow.isInsideABasicLink()) {
						remote = fow.isRemote();
						if (remote) {
							url = fow.getUrl();
						}
						else {
							url = fow.getUrl();
						}
					}
				}
				string URL = url;
				bool bDebugHyperlinks=false;
				if (bDebugHyperlinks) {
					border_array[0] = border_array[1]=border_array[2]=1;
				}
				if (url != null) {
					// hyperlinks need a border entry, otherwise
					// they are not clickable (in Acrobat 7 at least)
					if (url.Length > 0) {
						PrimitiveArrayOfInts borders = new PrimitiveArrayOfInts(border_array);
						addEntry(Names.BORDER, borders);
						
						// For local links this same dictionary becomes the Launch action and
						// refers to fileSpec through its F entry.
						PDFDictionary result = new PDFDictionary(rc.getNext());
						if (remote) {
							result.addEntry(Names.S,Names.URI);
							result.addEntry(Names.URI,PrimitiveFactory.makeString(url,rc.getDocument(), result));
							objs.Add(new RenderedObject(rc, result));
						}
						else {
							PDFDictionary fileSpec = new PDFDictionary(rc.getNext());
							fileSpec.addEntry(Names.TYPE,Names.FILESPEC);
							fileSpec.addEntry(Names.F, new PrimitiveString(fileSpec, URL));
							objs.Add(new RenderedObject(rc, fileSpec));
							
							PDFDictionary local = result;
							local.addEntry(Names.F, new IndirectReference(fileSpec));
							local.addEntry(Names.S, Names.LAUNCH);
							objs.Add(new RenderedObject(rc, result));
						}
						
						// The A entry is what ties the annotation to the action dictionary built
						// above.
						addEntry(Names.A, new IndirectReference(result));
					}
				}
				objs.Add(new RenderedObject(rc, this));
			}
		}
	}
}
