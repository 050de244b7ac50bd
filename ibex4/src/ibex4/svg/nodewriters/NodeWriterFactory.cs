/*
 * Maps each SVG node to the writer that renders it, then walks a child list through those writers.
 * getWriter tests the node's type in a fixed order and builds a new writer on each call. A null
 * result means the node draws nothing at this level, and write skips it. write hands the renderer,
 * z-index and pass flag to each writer in list order, so children are drawn in document order.
 */
using ibex4.collections;

using ibex4.svg.nodes;

namespace ibex4.svg.nodewriters
{
    // use base class NodeWriter.current to get platform specific NodeWriter
    abstract internal class NodeWriterFactory
    {
        /// <summary>
        /// The first matching is-test wins. If one listed node class derives from another, moving a
        /// line changes which writer that node gets. Types that match no test, gradients included,
        /// fall through to null.
        /// </summary>
        public static NodeWriter getWriter(Node node)
        {
            if (node is SvgNode) return new SvgNodeWriter();
            if (node is RectNode) return new RectNodeWriter();
            if (node is GNode) return new GNodeWriter();
            if (node is ANode) return new ANodeWriter();
            if (node is CircleNode) return new CircleNodeWriter();
            if (node is EllipseNode) return new EllipseNodeWriter();
            if (node is TitleNode) return new TitleNodeWriter();
            if (node is DescNode) return new DescNodeWriter();
            if (node is PolygonNode) return new PolygonNodeWriter();
            if (node is TextNode) return new TextNodeWriter();
            if (node is PolylineNode) return new PolylineNodeWriter();
            if (node is LineNode) return new LineNodeWriter();
            if (node is PathNode) return new PathNodeWriter();
            if (node is MetadataNode) return null; // handled by lower levels
            if (node is DefsNode) return null; // handled by lowe levels
            if (node is ImageNode) return new ImageNodeWriter();
            if (node is NullNode) return null;
            if (node is StyleNode) return null;
            if (node is ScriptNode) return null;
            if (node is ClipPathNode) return null; // handled by Node
            if (node is MarkerNode) return new MarkerNodeWriter();
            if (node is UseNode) return new UseNodeWriter();
            if (node is MaskNode) return null;
            if (node is TSpanNode) return new TSpanNodeWriter();
            // we should get this derived from NullNode above
            if (node is UnsupportedNode) return null; 
            
            if(node is LinearGradientNode || node is RadialGradientNode)
                return null; // should never get here
            
            return null;
        }
        public static void write(SvgRenderer rend, GenericList children,
                int z_index, bool first_pass)
        {
            // An empty list returns at once, so no writers are created for it.
            if (GenericList.empty(children)) return;
            NodeWriter nw;
            foreach (Node node in children)
            {
                nw = getWriter(node);
                if (nw != null)
                {
                    nw.write(rend, node, z_index, first_pass);
                }
            }
        }
    }
}
