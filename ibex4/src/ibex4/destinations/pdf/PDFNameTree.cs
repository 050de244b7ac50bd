/*
 * Collects named PDF dictionaries, each holding an array under Names.D, and emits them as a name
 * tree. addEntry fills a map that is created on first use. makePDFObjects gives each stored
 * dictionary an object number if it has none, queues it, and then queues the tree itself.
 * writeAsPDF then fills a pairs array with each name string and an indirect reference to its
 * dictionary before the base class writes the entries.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.renderer;
namespace ibex4.destinations.pdf
{
    internal class PDFNameTree : PDFDictionary
    {
        /// <summary>
        /// The document is kept for building the name strings in writeAsPDF.
        /// </summary>
        public PDFNameTree(DocumentBase doc) : base(0)
        {
            document_ = doc;
        }
        public void makePDFObjects(RenderingContext rc, GenericList objs)
        {
            if (!GenericMap.empty(_names))
            {
                string name;
                PDFObject pdf_object;

                foreach (System.Collections.DictionaryEntry entry in _names)
                {
                    name = (string)entry.Key;
                    pdf_object = (PDFObject)entry.Value;

                    // A nonzero number is kept; only unnumbered dictionaries take one from the
                    // context's numberer.
                    pdf_object.setNumberIfZero(rc.getObjectNumberer());

                    objs.push_back(new RenderedObject(rc, pdf_object));
                }
            }

            // The tree is queued even when no names were added.
            objs.push_back(new RenderedObject(rc, this));
        }
        public void addEntry(string name, PrimitiveArrayExpandable array)
        {
            if (_names == null)
            {
                _names = new GenericMap();
            }

            PDFDictionary value = new PDFDictionary();

            value.addEntry(Names.D, array);

            // Reusing a name replaces its earlier dictionary.
            _names[name] = value;
        }
        public override void writeAsPDF(RenderingContext rc)
        {

            // With no names added, only the base entries are written.
            if (_names != null)
            {
                if (pairs_ == null)
                    pairs_ = new PrimitiveArrayExpandable();

                addEntry(Names.NAMES, pairs_);

                string name;
                PDFDictionary named_object;

                foreach (System.Collections.DictionaryEntry entry in _names)
                {
                    name = (string)entry.Key;
                    named_object = (PDFDictionary)entry.Value;

                    // Pairs follow the map's enumeration order, each being a name string and then
                    // a reference.
                    pairs_.add(PrimitiveFactory.makeString(name, document_, this));
                    pairs_.add(new IndirectReference(named_object));
                }
            }

            base.writeAsPDF(rc);
        }
        private GenericMap _names;
        private PrimitiveArrayExpandable pairs_;
        private DocumentBase document_;
    }
}
