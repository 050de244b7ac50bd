using System.Linq;
using ibex4.formattingobjects;
using ibex4.properties;

namespace ibex4.constants {
    // set as a return from HAlignHelper2.once(..)
    enum eAlignmentAction {
        
        //set as a return from HAlignHelper.once(..)
        // This value means that include_this_line should be omitted,
        // meaning it should not be part of the solution, and that this
        // line should be passed to the next solution
        none

        //This is a breaking value, as physical_indent_for_this_line is applied to all lines
        , right

        //This is a breaking value, as physical_indent_for_this_line is applied to all lines
        , center

        //This is a breaking value, as physical_justification_action is nested withid * spacing_force * spacing_force * spacing_force which applies stretchability to all lines
        , justify
    }
}
