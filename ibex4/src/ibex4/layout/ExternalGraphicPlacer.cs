using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
    //just like a word, except has no spaces
    internal class ExternalGraphicPlacer : AbstractInlinePlacer
    {
        /// <summary>
        /// This placer lays out an image inline like a word, using the external-graphic behaviour.
        /// </summary>
        public ExternalGraphicPlacer()
            : base(Behaviours.externalgraphic)
        {
        }
    }

}
