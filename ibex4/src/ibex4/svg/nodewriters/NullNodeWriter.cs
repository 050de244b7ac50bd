/*
 * Writers for nodes that produce no output: NullNodeWriter overrides write with an empty body, and
 * the title and desc writers inherit it.
 */
using ibex4.renderer;
using ibex4.svg.nodes;

namespace ibex4.svg.nodewriters
{
    // <title>,<desc>
    internal class NullNodeWriter : NodeWriter
    {
        public override void write(SvgRenderer r, Node node, int z_index,
                bool first_pass)
        {
            // nothing!
        }
    }

    // <title>,<desc>
    internal class TitleNodeWriter : NullNodeWriter
    {
    }

    // <title>,<desc>
    internal class DescNodeWriter : NullNodeWriter
    {
    }
    /// <summary>
    /// GNodeWriter and ANodeWriter add no members, so they use NodeWriter's own write.
    /// </summary>
    internal class GNodeWriter : NodeWriter
    {
    }
    internal class ANodeWriter : NodeWriter
    {
    }
}
