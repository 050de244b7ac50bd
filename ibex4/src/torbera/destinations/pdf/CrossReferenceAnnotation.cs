/*
 * Builds a PDF link annotation that points to a named place inside the same document.
 * makePDFObjects first adds the Subtype entry, then a Rect that is the bounding box of every
 * placement returned by getTextObjects. After that it reads the source element's
 * internal-destination. Border, Dest and the RenderedObject that wraps this annotation are added
 * only when there is a source element and its destination string is non-empty.
 */
using System;
using collections = xslfo.collections;
using constants = xslfo.constants;
using destinations = xslfo.destinations;
using cmds = xslfo.destinations.pdf.cmds;
using graphics = xslfo.destinations.pdf.graphics;
using fonts = xslfo.fonts;
using formattingobjects = xslfo.formattingobjects;
using intermediate = xslfo.intermediate;
using logical = xslfo.logical;
using sharedutil = xslfo.sharedutil;
using properties = xslfo.properties;
using renderer = xslfo.renderer;
using formatter = xslfo.formatter;
using sax = xslfo.sax;
using utils = xslfo.utils;
using xml = xslfo.xml;
using tags = xslfo.xml.tags;
using leaderwriters = xslfo.destinations.pdf.leaderwriters;
using color = xslfo.color;
using formattingproperties = xslfo.formattingproperties;
using userstructure = xslfo.userstructure;

namespace torbera.destinations.pdf
{
	/// <summary>
	/// represents internal links
	/// </summary>
	internal class CrossReferenceAnnotation : Annotation, torbera.interfaces. IWriteable, torbera.interfaces. IHasSource
	{
		/// <summary>
		/// Handed to PrimitiveFactory.makeString when the destination string is encoded.
		/// </summary>
		private xslfo.logical.PDFDocumentBase _document;

		public CrossReferenceAnnotation(xslfo.logical.PDFDocumentBase doc, int number):base (number)
		{
			_document = doc;
		}

		public override void makePDFObjects(xslfo.renderer.RenderingContext rc, xslfo.collections.GenericList objs)
		{
			addEntry(Names.SUBTYPE, Names.LINK);

			/// make the rectangle
			int[] border = new int[3];
			// Holds left, bottom, right and top in that order, and stays all zeros when there are
			// no text objects.
			float[] array = new float[4];
			array[0] = array[1] = array[2] = array[3] = 0f;
			xslfo.collections.GenericList tlist = getTextObjects();
			if (tlist != null)
			{
				bool first = true;
				foreach (torbera.destinations.pdf.PlacementRecord e in tlist)
				{
					var x1 = e.getSourceWordX();
					// Area sizes are in mps and are divided by 1000 before use, so a width of
					// 12000 adds 12.0 to x1. Height is subtracted, so y1 is the top edge and y2
					// the bottom.
					var x2 = x1 + e.getSourceAreaWidthMps() / 1000.0f;
					var y1 = e.getSourceWordY();
					var y2 = y1 - e.getSourceAreaHeightMps() / 1000.0f;
					// The first record sets the box and later records only widen it. Spans of 10
					// to 20 and 15 to 30 give 10 to 30.
					if (first == true)
					{
						first = false;
						array[0] = x1;
						array[1] = y2;
						array[2] = x2;
						array[3] = y1;
					}
					else
					{
						array[0] = Math.Min(array[0], x1);
						array[1] = Math.Min(array[1], y2);
						array[2] = Math.Max(array[2], x2);
						array[3] = Math.Max(array[3], y1);
					}
				}
			}

			/// watch out, its upside down in document coordinate system
			{
				var rect = new torbera.destinations.pdf.primitives.PrimitiveArrayOfFloats(array);
				addEntry(Names.RECT, rect);

				/// link to a destination in the document
				{
					var fo = getSource();
					{
						var dest = "";
						{
							torbera.destinations.pdf.primitives.PrimitiveArrayOfInts border2;
							if (fo != null)
							{
								dest = fo.get((short) xslfo.constants.ePropertyName.INTERNAL_DESTINATION).getString(fo);
								if (dest == null)
								{
									if (fo.hasProperty((short) xslfo.constants.ePropertyName.INTERNAL_DESTINATION) == true)
									{
										torbera.logging.Logger.getLogger().warning("element has empty internal-destination attribute");
									}
									else
									{
										torbera.logging.Logger.getLogger().warning("element has no internal-destination attribute");
									}

									// A missing or null-valued destination falls back to "X" after
									// the warning, so a link is still written.
									dest = "X";
								}

								// The border stays 0 0 0 unless the user agent asks for borders,
								// in which case it becomes 12 12 1.
								if (rc.getUserAgent().LinkShowBorders == true)
								{
									border[0] = 12;
									border[1] = 12;
									border[2] = 1;
								}

								// A destination of "" skips this block, so no Border or Dest is
								// added and nothing is appended to objs.
								if (dest != null&& dest.Length > 0)
								{
									/// make the border
									border2 = new torbera.destinations.pdf.primitives.PrimitiveArrayOfInts(border);
									addEntry(Names.BORDER, border2);
									addEntry(Names.DEST, torbera.destinations.pdf.primitives.PrimitiveFactory.makeString(dest, _document, this));
									objs.Add(new torbera.destinations.pdf.RenderedObject(rc, this));
								}
							}
						}
					}
				}
			}
		}
	}
}
