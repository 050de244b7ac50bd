/*
 * Turns a link annotation into PDF objects. It computes the clickable rectangle as the union of
 * the boxes of the text it covers, then, for a PCDATA source inside a basic link with a non-empty
 * URL, adds either a URI action or a launch action that points to a file specification. Any action
 * and file-spec dictionaries are pushed to the output list before the annotation itself.
 * cachePropertiesOfSourceObject must have stored a source first, or makePDFObjects pushes nothing.
 */
namespace ibex4.destinations.pdf
{
    using ibex4.collections;
    using ibex4.destinations.pdf.primitives;
    using ibex4.formattingobjects;
    using ibex4.formattingobjects.inline;
    using ibex4.interfaces;
    using ibex4.logical;
    using ibex4.renderer;
    using System;

    internal class HyperlinkObject : Annotation, IWriteable, IHasSource
    {
        /// <summary>
        /// Set by cachePropertiesOfSourceObject and returned through IHasSource; it decides which
        /// action, if any, is written.
        /// </summary>
        private ObjectWithAttributes _source;

        public HyperlinkObject(int _number) : base(_number)
        {
        }

        public override void cachePropertiesOfSourceObject(RenderingContext rc, ObjectWithAttributes source)
        {
            _source = source;
        }

        public ObjectWithAttributes getSource()
        {
            return _source;
        }

        public override void makePDFObjects(RenderingContext rc, GenericList objs)
        {
            this.addEntry(Names.SUBTYPE, Names.LINK);
            // Three zeros, written as the Border entry only when a link target exists.
            int[] dst = new int[3];
            // Starts from the annotation's own corners; the placement records below overwrite
            // these four values.
            float[] rect = getCorners();
            GenericList textObjects = base.getPlacementRecords();
            // Each record's corners are put in order regardless of which one is larger and scaled
            // down by 1000. Boxes are then merged into [left, bottom, right, top]; e.g. boxes
            // 10..50 by 20..30 and 40..80 by 5..15 give [10, 5, 80, 30].
            if (textObjects != null)
            {
                bool first = true;
                foreach (TransformedPlacementRecord record in textObjects)
                {
                    float left = Math.Min(record.getTopLeft().ax, record.getBottomRight().ax) / 1000f;
                    float right = Math.Max(record.getTopLeft().ax, record.getBottomRight().ax) / 1000f;
                    float top = Math.Max(record.getTopLeft().ay, record.getBottomRight().ay) / 1000f;
                    float bottom = Math.Min(record.getTopLeft().ay, record.getBottomRight().ay) / 1000f;
                    if (first)
                    {
                        first = false;
                        rect[0] = left;
                        rect[1] = bottom;
                        rect[2] = right;
                        rect[3] = top;
                    }
                    else
                    {
                        rect[0] = Math.Min(rect[0], left);
                        rect[1] = Math.Min(rect[1], bottom);
                        rect[2] = Math.Max(rect[2], right);
                        rect[3] = Math.Max(rect[3], top);
                    }
                }
            }
            PrimitiveArrayOfFloats val = new PrimitiveArrayOfFloats(rect);
            this.addEntry(Names.RECT, val);
            // With a null source, the Rect entry is still added but no object is pushed to objs.
            ObjectWithAttributes source = getSource();
            string str = "";
            bool remote = true;
            if (source != null)
            {
                // Only PCDATA inside a basic link supplies a URL; any other source leaves str
                // empty, so no action is written.
                if (source is PCDATA)
                {
                    PCDATA pcdata = (PCDATA) source;
                    if (pcdata.getInsideABasicLink())
                    {
                        remote = pcdata.isRemote();
                        if (remote)
                        {
                            str = pcdata.getUrl();
                        }
                        else
                        {
                            str = pcdata.getUrl();
                        }
                    }
                }
                string strB = str;
                // Without a URL the annotation is still pushed, but it has no Border or A entry.
                if ((str != null) && (str.Length > 0))
                {
                    PrimitiveArrayOfInts ints = new PrimitiveArrayOfInts(dst);
                    this.addEntry(Names.BORDER, ints);
                    PDFDictionary dictionary = new PDFDictionary(rc.getNext());
                    // Remote target: a single action dictionary with S set to URI and the URL as a
                    // string.
                    if (remote)
                    {
                        dictionary.addEntry(Names.S, Names.URI);
                        dictionary.addEntry(Names.URI, PrimitiveFactory.makeString(str, rc.getDocument(), dictionary));
                        objs.push_back(new RenderedObject(rc, dictionary));
                    }
                    else
                    {
                        // Local target: the URL goes into a separate file-spec dictionary, which
                        // the launch action refers to indirectly; the file spec is pushed first.
                        PDFDictionary dictionary2 = new PDFDictionary(rc.getNext());
                        dictionary2.addEntry(Names.TYPE, Names.FILESPEC);
                        dictionary2.addEntry(Names.F, new PrimitiveString(dictionary2, strB));
                        objs.push_back(new RenderedObject(rc, dictionary2));
                        PDFDictionary dictionary3 = dictionary;
                        dictionary3.addEntry(Names.F, new IndirectReference(dictionary2));
                        dictionary3.addEntry(Names.S, Names.LAUNCH);
                        objs.push_back(new RenderedObject(rc, dictionary));
                    }
                    // Links the annotation to whichever action dictionary was built.
                    this.addEntry(Names.A, new IndirectReference(dictionary));
                }
                objs.push_back(new RenderedObject(rc, this));
            }
        }
    }
}
