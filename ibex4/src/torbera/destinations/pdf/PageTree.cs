using System.Collections;
using torbera.destinations.pdf.primitives;
using xslfo.renderer;


namespace torbera.destinations.pdf
{
    /// <summary>
    /// This class represents a PDF dictionary that is a tree of pages.
    /// </summary>
    internal class PageTree : PDFDictionary
    {
        /// <summary>
        /// TOC pages are "billed" to a different page
        /// </summary>
        private bool _tocMode;
        /// <summary>
        /// Collects ordinary pages until it holds PAGES_PER_NODE_IN_PAGE_TREE kids; then it is
        /// rendered and replaced.
        /// </summary>
        private PageTree _subnode;
        /// <summary>
        /// Created by setTOCLocation; addPage in TOC mode dereferences it, so setTOCLocation must
        /// run before changeToTOCMode pages arrive.
        /// </summary>
        private PageTree _tocSubnode;
        /// <summary>
        /// Counts both ordinary and TOC pages; written as this node's Count entry.
        /// </summary>
        private int _pageCount;
        /// <summary>
        /// Hold the intermediate PDF objects that represents the page tree. 
        /// These need to be written to file before this object.
        /// Populated by addPage and flushed by getAndClearUnrenderedPages.
        /// </summary>
        private xslfo.collections.GenericList _objects = new xslfo.collections.GenericList();
        /// <summary>
        /// List of indirect references to the kid nodes in the page tree. This
        /// also only references pages.
        /// </summary>
        private ListOfIndirectReferences _kids = new ListOfIndirectReferences();
        /// <summary>
        /// The number of pages per node in the page tree
        /// </summary>
        private static int PAGES_PER_NODE_IN_PAGE_TREE = 33;

        public PageTree(int _number) : base(_number)
        {
            addEntry(Names.TYPE,
                Names.NAME_PAGES);
        }

        /// <summary>
        /// This is the core operation of this class.
        /// Add a page to the parent tree in such a way that no nodes ever have more than PAGES_PER_NODE_IN_PAGE_TREE
        /// children. The algorithm is as follows.
        /// This class maintains a sub-node that collects the pages. Each time addPage is called the number of children 
        /// of the sub-node is checked against PAGES_PER_NODE_IN_PAGE_TREE. If it has been reached the sub-node is given 
        /// a count attribute, where count is the number of children (==PAGES_PER_NODE_IN_PAGE_TREE), it is rendered and 
        /// recorded as a child, and a new sub-node is started. When the user of this page tree calls makePDFObjects the trailing conditions 
        /// are handled, i.e., that there are nodes that do not have PAGES_PER_NODE_IN_PAGE_TREE children.
        /// </summary>
        /// <param name="page">PDFPage to be added to the tree</param>
        public void addPage(RenderingContext rc, PDFPage page)
        {
            // Once changeToTOCMode has run, every later page goes to the TOC branch, and nothing
            // in this class switches back.
            if (!_tocMode)
            {
                if (_subnode == null)
                {
                    _subnode = new PageTree(rc.getNext());
                }

                // A full sub-node is rendered and cleared here, so the null check below starts a
                // fresh one; with 33 per node the 34th page opens a second sub-node.
                if (_subnode._kids.size() >= PAGES_PER_NODE_IN_PAGE_TREE)
                {
                    renderSubNode(rc);
                }

                if (_subnode == null)
                {
                    _subnode = new PageTree(rc.getNext());
                }

                // The page is emitted with the current sub-node as its parent, so the kid
                // reference and the parent must refer to the same node.
                _subnode._kids.add(new IndirectReferenceStub(page));
                page.makePDFObjects(rc, _objects, _subnode);
            }
            else
            {
                _tocSubnode._kids.add(new IndirectReferenceStub(page));
                page.makePDFObjects(rc, _objects, _tocSubnode);
            }
            _pageCount++;

            // We need to keep track of Images used (and such like) over all pages
            // and add those not yet written to the catalog's unwritten objects
            PDFRenderingContext rc2 = (PDFRenderingContext)rc;
            // Images are shared across pages, so every page pass scans all images and writes only
            // those not yet written.
            xslfo.collections.GenericMap imageData = rc2.getImages();
            _ = imageData.Count;
            xslfo.collections.GenericList docObjects = rc.getCatalog().getUnwrittenObjects();
            foreach (DictionaryEntry de in imageData)
            {
                PDFDictionaryWithStream imageObj = (PDFDictionaryWithStream)de.Value;
                if (imageObj != null)
                {
                    torbera.interfaces.IWriteOnce image = null;
                    // Objects that are not IWriteOnce carry no written flag and are added to the
                    // unwritten objects on every page.
                    if (imageObj is torbera.interfaces.IWriteOnce)
                    {
                        image = (torbera.interfaces.IWriteOnce)imageObj;
                        if (image.hasBeenWrittenToFile())
                        {
                            continue;
                        }
                    }
                    docObjects.AddRange(imageObj.getRenderedObjects(rc));
                    if (image != null)
                    {
                        // Flag first, then free the image data, so later pages skip this image
                        // instead of re-emitting freed data.
                        image.setWrittenToFile(true);
                        image.freeSpace();
                    }
                }
            }
        }

        /// <summary>
        /// This method retuns all pages that have been added to the page tree but not yet rendered as pdf objects. 
        /// If makePDFObjects is called, this methods returns the trailing pages that are to be rendered as pdf objects with
        /// no further call to addPage
        /// </summary>
        /// <returns></returns>
        public xslfo.collections.GenericList getAndClearUnrenderedPages()
        {
            // Hands back the accumulated objects and starts an empty list, so each object is
            // returned only once.
            xslfo.collections.GenericList l = _objects;
            _objects = new xslfo.collections.GenericList();
            return l;
        }

        /// <summary>
        /// Create the intermediate objects that represent the page tree. This object should be called with all
        /// required pages already added because addPage cannot be called once makePPDFObjects has been called.
        /// </summary>
        /// <returns>The objects that represent the page tree</returns>
        public xslfo.collections.GenericList makePDFObjects(xslfo.renderer.RenderingContext rc)
        {
            // Renders the trailing partial sub-node and the TOC node before the root's Kids and
            // Count are written, so both appear as kids.
            renderSubNode(rc);
            renderTOCSubNode(rc);
            addEntry(Names.NAME_COUNT, new PrimitiveInteger(_pageCount));
            addEntry(Names.KIDS, _kids);
            // The root is appended last, after its sub-nodes.
            _objects.Add(new RenderedObject(rc, this));
            return _objects;
        }

        /// <summary>
        /// get the count of pages added to this tree
        /// </summary>
        /// <returns></returns>
        public int getPageCount()
        {
            return _pageCount;
        }

        /// <summary>
        /// get the next page number that will be allocated, which is the Highest logical page number indexed from 1
        /// </summary>
        /// <returns></returns>
        public int getHighestPageNumber()
        {
            // With 5 pages added this returns 6, the next page number to be allocated.
            return this.getPageCount() + 1;
        }

        /// <summary>
        /// the page tree is built in sub-nodes, this method renders a sub-node as PDF objects
        /// </summary>
        /// <param name="rc"></param>
        private void renderSubNode(xslfo.renderer.RenderingContext rc)
        {
            // Nothing to do when no pages arrived since the last flush, so repeated calls are
            // harmless.
            if (_subnode == null)
            {
                return;
            }

            // after all pages have been added mop up the bit that's left
            _subnode.addEntry(Names.NAME_COUNT, new PrimitiveInteger(_subnode._kids.size()));
            _subnode.addEntry(Names.KIDS, _subnode._kids);
            _subnode.addEntry(Names.PARENT, new IndirectReference(this));
            _objects.Add(new RenderedObject(rc, _subnode));

            // this becomes the first kid of the parent
            _kids.add(new IndirectReferenceStub(_subnode));
            // Cleared so the next addPage starts a new sub-node rather than adding to one already
            // rendered.
            _subnode = null;
        }

        /// <summary>
        /// render the TOC sub node
        /// </summary>
        /// <param name="rc"></param>
        private void renderTOCSubNode(xslfo.renderer.RenderingContext rc)
        {
            // Unlike renderSubNode this neither adds a kid nor clears the node; the kid was added
            // in setTOCLocation.
            if (_tocSubnode == null)
            {
                return;
            }

            // after all pages have been added mop up the bit that's left
            _tocSubnode.addEntry(Names.NAME_COUNT, new PrimitiveInteger(_tocSubnode._kids.size()));
            _tocSubnode.addEntry(Names.KIDS, _tocSubnode._kids);
            _tocSubnode.addEntry(Names.PARENT, new IndirectReference(this));
            _objects.Add(new RenderedObject(rc, _tocSubnode));
        }

        /// <summary>
        /// TOC entries end up numbered at the end of the document. The targets for bookmarks are the normal pages however
        /// The following allows the TOC pages to be collected in a page tree that is added to the end (numbering wise)
        /// </summary>
        /// <param name="rc"></param>
        public void changeToTOCMode(xslfo.renderer.RenderingContext rc)
        {
            _tocMode = true;
            // Closes the open ordinary sub-node so no ordinary page shares a node with TOC pages.
            renderSubNode(rc);
        }

        /// <summary>
        /// Flushes the ordinary sub-node first so the TOC node's kid slot follows the pages before
        /// it; a second call adds no further TOC node.
        /// </summary>
        public void setTOCLocation(xslfo.renderer.RenderingContext rc)
        {
            renderSubNode(rc);
            if (_tocSubnode == null)
            {
                _tocSubnode = new PageTree(rc.getNext());
                // this becomes the second kid of the parent
                _kids.add(new IndirectReferenceStub(_tocSubnode));
            }
        }


    }
}
