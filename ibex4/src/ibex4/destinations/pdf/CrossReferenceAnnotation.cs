/*
 * Turns an element that names an internal destination into a PDF annotation dictionary.
 * cachePropertiesOfSourceObject reads property 154 from the source element as a string and keeps
 * it. makePDFObjects then uses that cached value, so it must run afterwards. When the rendering
 * context reports the id as an embedded file, it builds a file-attachment annotation; otherwise it
 * builds a link. It adds the rectangle, border and Dest entries and queues a RenderedObject into
 * the output list.
 */
using ibex4.logging;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.logical;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf
{
	class CrossReferenceAnnotation:Annotation,IWriteableAsPDF
	{
		private const short INTERNAL_DESTINATION_PROPERTY = 154;

		private string _internal_destination;
		/// <summary>
		/// True when property 154 was present, even if its string came back null, so makePDFObjects
		/// can warn about an empty attribute separately from a missing one.
		/// </summary>
		private bool   _internal_destination_property_exists;

		public CrossReferenceAnnotation(int number):base(number)
		{
		}

		public override void cachePropertiesOfSourceObject(RenderingContext rc,ObjectWithAttributes source) 
		{ 
			// A null source or a missing property leaves both fields at their defaults (null,
			// false), which makePDFObjects treats as a missing attribute.
			if (source != null && source.getHasProperty(INTERNAL_DESTINATION_PROPERTY))
			{
				_internal_destination_property_exists = true;

				_internal_destination
					= source.get(INTERNAL_DESTINATION_PROPERTY)
					.getString(source);
			}
		}

		public override void makePDFObjects(ibex4.renderer.RenderingContext rc,ibex4.collections.GenericList objs)
		{
			setFieldsInBaseClass();
	

			bool isEmbeddedFile  = false;

			// Embedded-file detection needs both a present property and a non-null string;
			// otherwise the annotation falls through to a plain link.
			if (_internal_destination_property_exists)
			{
				if (_internal_destination!=null)
				{
                    if (rc.getIdIsEmbeddedFile(_internal_destination))
					{
						isEmbeddedFile = true;
					}
				}
			}
			
			if (isEmbeddedFile)
			{
				// Replace the link - actually file span, with an attachment
				//
            	addEntry(Names.SUBTYPE, Names.FILEATTACHMENT);
            	addEntry(Names.NAME,    Names.GRAPH);

				// The dictionary the context returns for this id is written as an indirect
				// reference under FS, not inline.
				PDFDictionary FS=rc.getEmbeddedFileNumber(_internal_destination);

            	addEntry(Names.FS, new IndirectReference(FS)); 

			}
			else
			{
				addEntry(Names.SUBTYPE, Names.LINK);
			}

			// Default border entries are all zero; LinkShowBorders below replaces them with 255,
			// 1, 1.
			int[]   border = new int[] {0,0,0};
			PrimitiveArrayOfFloats rect  = new PrimitiveArrayOfFloats(getCorners());

            addEntry(Names.RECT, rect); 
			   
			string destination = _internal_destination;
			if (destination == null) 
			{
				if(_internal_destination_property_exists)
				{
					Logger.getLogger().warning("element has empty internal-destination attribute");
				}
				else
				{
					Logger.getLogger().warning("element has no internal-destination attribute");
				}

				// A null destination falls back to "X", so a Dest entry is still written and the
				// object still emitted after the warning.
				destination = "X";
			}

			if(rc.Settings.LinkShowBorders)
			{
				border[0] = 255;
				border[1] = 1;
				border[2] = 1;
			}

			// An empty string (for example a present but empty attribute) skips Border, Dest and
			// the push, so nothing is emitted even though Subtype and Rect were already added.
			if (destination.Length > 0) 
			{
				PrimitiveArrayOfInts borderDEST = new PrimitiveArrayOfInts(border);

            	addEntry(Names.BORDER, borderDEST); 

				addEntry(Names.DEST, PrimitiveFactory.makeString(destination,rc.getDocument(),this));       

				objs.push_back(new RenderedObject(rc,this));
			}
		}
	}
}
