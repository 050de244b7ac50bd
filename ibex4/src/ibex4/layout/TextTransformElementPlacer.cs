/*
 * Base class for inline placers whose text-transform step affects only PCDATA nodes; each subclass
 * chooses the placer behaviour passed to the constructor.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
    internal abstract class TextTransformElementPlacer : AbstractInlinePlacer
    {
		public TextTransformElementPlacer( PlacerBehaviour beh )
			: base( beh )
		{
		}

        protected override void applyTextTransform(AreaStack stack, InlineLevelNode inlineArea)
        {
            // Other inline node kinds are left untransformed.
            if (inlineArea is PCDATA)
            {
                PCDATA pcdata = (PCDATA) inlineArea;
                pcdata.applyTextTransform();
            }
        }
    }
}
