/*
 * Plain inline placer behaviour that inherits every PlacerBehaviour default.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
	internal class InlinePlacerBehaviour : PlacerBehaviour
    {
    }
}
