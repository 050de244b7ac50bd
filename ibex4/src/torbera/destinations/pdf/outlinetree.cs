/*
 * Builds a PDF document outline (bookmarks). OutlineTree collects FOOutlineEntry nodes keyed by
 * the path of names on a stack, and nests each one under the entry whose key is that path minus
 * its last element. When makePDFObjects is called on the tree, it writes its own Count/First/Last
 * entries, adds itself to objs, then walks the top-level entries in order, giving each its
 * previous and next siblings. Every entry does the same for its own children, recursively. Entries
 * must be added parent before child, because a child whose parent key is not yet registered is
 * dropped.
 */
using System;
using System.Text;
using xslfo.collections;
using xslfo.renderer;
using xslfo.logical;
using xslfo.constants;

namespace torbera.destinations.pdf {

    /// <summary>
    /// Base for one outline node; subclasses supply the destination and any extra fields, which are
    /// written after the title and the sibling and parent links.
    /// </summary>
    internal abstract class OutlineEntry : PDFDictionary {
        private String _title;
        private PDFObject _target;
        private float _targetX;
        private float _targetY;
        private bool _opened;
        private GenericList _children = new GenericList();
        public OutlineEntry(int number, String title, PDFObject target, float x, float y, bool open)
            : base(number) {
            _title = title;
            _target = target;
            _targetX = x;
            _targetY = y;
            _opened = open;
        }
        public void setOpen(bool b) {
            _opened = b;
        }
        public String getTitle() {
            return _title;
        }
        public PDFObject getTarget() {
            return _target;
        }
        protected abstract void appendDetailsOfDestination();
        protected abstract void appendOtherFields();
        /// <summary>
        /// Fills this dictionary, then appends it to objs only after all its descendants, so objs
        /// ends up in post-order with children before their parent. parent must be non-null because
        /// it is always wrapped in an IndirectReference; next is null for the last sibling and prev
        /// is null for the first.
        /// </summary>
        public virtual void makePDFObjects(RenderingContext rc, GenericList objs, PDFObject parent, PDFObject next, PDFObject prev) {
            // A null title becomes an empty string, so the Unicode string primitive is always
            // built from a real value.
            if (_title == null) {
                _title = "";
            }
            torbera.destinations.pdf.primitives.PrimitiveString title = torbera.destinations.pdf.primitives.PrimitiveFactory.makeStringUnicode(_title, rc.getDocument(), this);
            addEntry(Names.TITLE, title);
            if (prev != null) {
                addEntry(Names.PREV, new torbera.destinations.pdf.primitives.IndirectReference(prev));
            }
            if (next != null) {
                addEntry(Names.NEXT, new torbera.destinations.pdf.primitives.IndirectReference(next));
            }
            addEntry(Names.PARENT, new torbera.destinations.pdf.primitives.IndirectReference(parent));
            appendDetailsOfDestination();
            appendOtherFields();
            // Count is the number of direct children, negated when the entry is closed: three
            // children under a closed entry give -3, and under an open one give 3.
            if (_children.Count > 0) {
                int count = 1;
                if (!_opened) {
                    count = -1;
                }
                addEntry(Names.NAME_COUNT, new torbera.destinations.pdf.primitives.PrimitiveInteger(count * _children.Count));
                addEntry(Names.FIRST, new torbera.destinations.pdf.primitives.IndirectReference((PDFObject)_children[0]));
                addEntry(Names.LAST, new torbera.destinations.pdf.primitives.IndirectReference((PDFObject)_children[_children.Count - 1]));
                PDFObject prevx = null;
                PDFObject nextx = null;
                // Siblings are linked from an array snapshot: for children A, B, C, A gets prev
                // null and next B, B gets A and C, and C gets B and null.
                OutlineEntry[] entriesX = (OutlineEntry[])_children.ToArray(typeof(OutlineEntry));
                for (int i = 0; i < entriesX.Length; i++) {
                    if (i == 0) {
                        prevx = null;
                    } else {
                        prevx = entriesX[i - 1];
                    }
                    if ((i + 1) == entriesX.Length) {
                        nextx = null;
                    } else {
                        nextx = entriesX[i + 1];
                    }
                    entriesX[i].makePDFObjects(rc, objs, this, nextx, prevx);
                }
            }
            objs.Add(new RenderedObject(rc, this));
        }
        /// <summary>
        /// Null children are ignored; duplicate paths are rejected earlier by OutlineTree's key
        /// map, not here.
        /// </summary>
        public void addChild(OutlineEntry e) {
            if (e == null) {
                return;
            }
            _children.Add(e);
        }
        public float getX() {
            return _targetX;
        }
        public float getY() {
            return _targetY;
        }
    }

    internal class FOOutlineEntry : OutlineEntry {

        private String _destinationId;
        private String _color;
        private bool _bold;
        private bool _italic;

        /// <summary>
        /// Created with object number 0 and no target or coordinates; OutlineTree calls
        /// setNumberIfZero with the document's numberer on each entry it accepts.
        /// </summary>
        public FOOutlineEntry(String destinationId, String title, bool open, String color, bool bold, bool italic)
            : base(0, title, null, 0, 0, open) {

            _destinationId = destinationId;
            _color = color;
            _bold = bold;
            _italic = italic;
        }
        protected override void appendDetailsOfDestination() {
            // The destination is written as a string, which in PDF names a destination by id
            // rather than pointing at a page object.
            torbera.destinations.pdf.primitives.PrimitiveString destinationString = new torbera.destinations.pdf.primitives.PrimitiveString(this, _destinationId);
            addEntry(Names.DEST, destinationString);
        }
        protected override void appendOtherFields() {
            // Flags follow the PDF outline-item F entry, with italic as value 1 and bold as 2, so
            // bold italic gives 3; when neither is set, the F entry is omitted.
            int style = 0;
            if (_bold) {
                style |= 2;
            }
            if (_italic) {
                style |= 1;
            }
            if (style != 0) {
                addEntry(Names.F, new torbera.destinations.pdf.primitives.PrimitiveInteger(style));
            }
        }
    }

    internal class OutlineTree : PDFDictionary {
        private RenderingContext _rc;
        private GenericList _entries = new GenericList();
        /// <summary>
        /// Maps each entry's path key (for example "a.b.") to the entry; it is used both to reject
        /// repeated paths and to find parents.
        /// </summary>
        private GenericMap _entriesByKey = new GenericMap();

        public OutlineTree(RenderingContext rc)
            : base(rc.getNext()) {
            _rc = rc;
        }
        /// <summary>
        /// stack holds the path to the new entry, outermost first, and its length is the nesting
        /// level, where 1 means top level. A null title skips the entry entirely.
        /// </summary>
        public void addOutlineEntry(GenericList stack, String destinationId, String title,
               bool open, String color, bool bold, bool italic) {

            if (title == null) {
                return;
            }
            StringBuilder key = new StringBuilder();
            String parentKey = null;
            // Appends each stack element followed by a dot, and keeps the key as it was before the
            // last append as the parent key. For stack [a, b] the key is "a.b." and the parent key
            // is "a."; for [a] the parent key is empty.
            for (int i = 0; i < stack.Count; i++) {
                parentKey = key.ToString();
                key.Append(stack[i]);
                key.Append(".");
            }
            String name = key.ToString();
            // The first entry registered under a path wins; later ones with the same path are
            // dropped.
            bool entryAlreadyExists = null != _entriesByKey[name];
            if (entryAlreadyExists) {
                //ignore entry because it has the same name as another
                return;
            }
            int level = stack.Count;
            OutlineEntry e = new FOOutlineEntry(destinationId, title, open, color, bold, italic);
            if (level == 1) {
                e.setNumberIfZero(_rc.getObjectNumberer());
                _entries.Add(e);
                _entriesByKey[name] = e;
            } else {

                // A nested entry is accepted only if its parent path was registered earlier;
                // otherwise it is dropped and nothing is logged.
                OutlineEntry parent = (OutlineEntry)_entriesByKey[parentKey];
                if (parent == null) {
                    return; //this should not happen: programming error
                }
                e.setNumberIfZero(_rc.getObjectNumberer());
                parent.addChild(e);
                _entriesByKey[name] = e;
            }
        }
        /// <summary>
        /// Unlike OutlineEntry, the tree adds itself to objs before its entries. It writes
        /// Count/First/Last only when it has top-level entries, and here Count is the top-level
        /// count, always positive.
        /// </summary>
        public void makePDFObjects(RenderingContext rc, GenericList objs, Catalog catalog) {
            if (_entries.Count > 0) {
                addEntry(Names.NAME_COUNT, new torbera.destinations.pdf.primitives.PrimitiveInteger(_entries.Count));
                addEntry(Names.FIRST, new torbera.destinations.pdf.primitives.IndirectReference((PDFObject)_entries[0]));
                addEntry(Names.LAST, new torbera.destinations.pdf.primitives.IndirectReference((PDFObject)_entries[_entries.Count - 1]));
            }
            objs.Add(new RenderedObject(rc, this));
            if (_entries.Count > 0) {
                PDFObject prev = null;
                PDFObject next = null;
                OutlineEntry[] entries = (OutlineEntry[])_entries.ToArray(typeof(OutlineEntry));
                for (int i = 0; i < entries.Length; i++) {
                    if (i == 0) {
                        prev = null;
                    } else {
                        prev = entries[i - 1];
                    }
                    if ((i + 1) == entries.Length) {
                        next = null;
                    } else {
                        next = entries[i + 1];
                    }
                    entries[i].makePDFObjects(rc, objs, this, next, prev);
                }
            }
        }
        /// <summary>
        /// True when no top-level entry has been accepted.
        /// </summary>
        public bool isEmpty() {
            return _entries.Count == 0;
        }
    }
}
