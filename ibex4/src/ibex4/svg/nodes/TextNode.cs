using System.Collections.Generic;

using ibex4.interfaces;

using ibex4.collections;
using ibex4.logging;

namespace ibex4.svg.nodes
{
// <text>
// implements starting point for text within an svg
// container of at least 1 TSpanNode
internal class TextNode : Node 
{
    public override bool getSupportsTransform()
    {
        return true;
    }
    public override bool getSupportsChildren()
    {
        return true;
    }
    /// <summary>
    /// Each appended run of text becomes its own TSpanNode, so a text node's children stay
    /// TSpanNodes, which normalise() relies on.
    /// </summary>
    public void append(string str)
    {
        TSpanNode newspan = new TSpanNode();
        newspan.append(str);
        addChild(newspan);
    }
    public override void finialise()
    {
    }
    // normalise text inside the children of the text node
    // remove any leading space/empty and consequent spaces
    // from the children in the list
    // IMPORTANT: all ChildNodes must be TSpanNodes
    // the list of children (GenericList) is also modified
    public void normalise()
    {
        GenericList children = getChildren();
        if(GenericList.empty(children))
            return; // should never happen
        // Stays true while every span so far was all space; once a span returns false, later spans
        // are kept untouched by the first pass.
        bool need_leading_space_removed = true;
        // Starts true so a space at the very start of the first kept span counts as following a
        // space and is dropped.
        bool prev_ended_with_space = true;
        // there should *only* be TSpanNodes in the children
        IReadOnlyList remaining_chidren = children.subset(
            new ListSelectorIsTspan() );
        if(GenericList.empty(remaining_chidren))
            return; // not an error - empty
        //
        GenericList new_children = new GenericList();
        // remove leading empty and spaces
        foreach(TSpanNode tspan in remaining_chidren)
        {
            if(need_leading_space_removed)
            {
                // A span that was entirely spaces becomes empty and is discarded, and the next
                // span also gets its leading spaces stripped.
                need_leading_space_removed = tspan.removeLeadingSpaces();
                if(!tspan.empty())
                    new_children.push_back(tspan);
            }
            else
                new_children.push_back(tspan);
        }
        // we have to remove the children from the child nodes list
        // and re-add those that will survive the next process
        children.clear();
        // The node's own child list is rebuilt in place, so the second pass and later readers see
        // only the surviving spans.
        children.add_range(new_children);
        // recreate the list again
        new_children.clear();
        //
        // remove any others that are empty and/or consecutive
        foreach( TSpanNode tspan in children )
        {
            // The span is told whether the previous kept span ended in a space, so that "a "
            // followed by " b" collapses to one space.
            prev_ended_with_space = tspan.removeConsecutiveSpaces(
                prev_ended_with_space);
            if(!tspan.empty())
                new_children.push_back(tspan);
        }
        // we have to remove the children from the child nodes list
        // and re-add those that will survive the next process
        children.clear();
        children.add_range(new_children);
        //
    }

    public override string getTypeName()
    {
        return "text";
    }
}
}
