/*
 * Defines the base for nodes laid out on lines, plus the Edge record that ties a node to the start
 * or end marker of an enclosing inline. Each node keeps lists of leading and trailing edges; the
 * summed widths of the activated markers give the space the node carries for those inlines, and
 * deactivating an edge takes that width out of the sum while the edge stays in the list until
 * removeInactiveEdges runs. Hyperlink number and destination are stored as attributes. When a node
 * moves under a line from another kind of parent, setParent first copies inherited properties from
 * the ancestors below the nearest block.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.inline
{
    /// <summary>
    /// Links a node to one inline's marker; activated starts true and is cleared when that marker's
    /// width should no longer count for this node.
    /// </summary>
    class Edge
    {
        public FOInline inline;
        public InlineMarker start_marker; // either a start or end marker, depending on leading or trailing edge
        public bool activated; 
        public Edge(FOInline in_inline, InlineMarker ism) { inline = in_inline; start_marker = ism; activated = true; }
    }
    abstract class InlineLevelNode : FONodeWithDynamicContent, AnObjectWithBorders
    {
        public int num_times_formatted;
        public bool suppressed;
        public int sequence_number_ignoring_inline_markers;
        bool _first_child_we_are;
        bool _inline_is_split_by_block;
        public int inline_raw_space_start, inline_raw_space_end;
        public bool inline_retain_space_start, inline_retain_space_end; // spaces that are retained as either the space has zero adjacency, or would create spurious spaces in the middle of a line
        public int inline_precedence_left; 
        public bool inline_precedence_left_is_forced; 
        public int textarea_precedence_right; 
        public bool textarea_precedence_right_is_forced;
        bool _pending;
        //extra for span
        eBaseline _alignment_baseline;
        public int ascender, baseline_shift, descender, half_leading;
        public bool consider_baseline_shift;
        public GenericList leading_edges = new GenericList(); // of Edge, leading inlines 
        public GenericList trailing_edges = new GenericList(); // of Edge, trailing inlines 
        public GenericList _prevailing_inlines; // of FOInline, the inlines this node was read inside, outermost first

        float _fontsSize;
        short _font_handle;
        bool _hyperlink_has_been_written;

        public InlineLevelNode(RenderingContext rc) : base(rc){ }
        public virtual int getLetterCount() { return 0; } // only representative of letter count in FOWords & TextAreas
        public virtual bool getHasAnyLetters() { return false; }
        public float getFontSize() { return _fontsSize; }
        /// <summary>
        /// Returns this so the font size and font handle setters can be chained.
        /// </summary>
        public InlineLevelNode setFontSize(float size) { _fontsSize = size; return this; }
        public InlineLevelNode setFontHandle(short font_handle) { _font_handle = font_handle; return this; }
        public short getFontHandle() { return _font_handle; }

        /// <summary>
        /// Each concrete node sets its own inline width; previousOnLine is the node placed before
        /// it on the line.
        /// </summary>
        public abstract void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine);

        public virtual bool getNeedsBidi(RenderingContext rc) { return false; }
        /// <summary>
        /// By default a node takes part in bidi resolution as one other-neutral space, adding one
        /// entry to each list so types and chars stay index-aligned.
        /// </summary>
        public virtual void appendBidiTypes(RenderingContext rc, GenericList types, GenericList chars)
        {
            types.push_back(BidiType.ON);
            chars.push_back(' ');
        }

        public override System.Object Clone() { FormattingObject c = (FormattingObject)base.Clone(); return c; }

        public virtual bool getIsWhitespace() { return false; } // purpose: to avoid leading or isolated white space on a line
        public virtual bool getTryAndForceOntoLine() { return false; } // purpose: to avoid splitting block of whitespace over 2 lines

        /// <summary>
        /// Maps the alignment-baseline string to eBaseline, stores it for getAlignmentBaseline and
        /// returns it; any other string, such as "alphabetic", falls back to dominant.
        /// </summary>
        public eBaseline calculateAlignmentBaseline()
        {
            string align_baseline = get(Ids.ALIGNMENT_BASELINE).getString(this);
            _alignment_baseline = eBaseline.dominant;
            if ("before-edge".Equals(align_baseline))
                _alignment_baseline = eBaseline.before_edge;
            else if ("text-before-edge".Equals(align_baseline))
                _alignment_baseline = eBaseline.text_before_edge;
            else if ("after-edge".Equals(align_baseline))
                _alignment_baseline = eBaseline.after_edge;
            else if ("text-after-edge".Equals(align_baseline))
                _alignment_baseline = eBaseline.text_after_edge;
            else if ("middle".Equals(align_baseline))
                _alignment_baseline = eBaseline.middle;
            return _alignment_baseline;
        }
        /// <summary>
        /// Returns the value stored by the last calculateAlignmentBaseline call, or the field's
        /// default value if it has never run.
        /// </summary>
        public eBaseline getAlignmentBaseline() { return _alignment_baseline; }
        public virtual height_source getHeightSource() { return height_source.font_size; }

        /// <summary>
        /// Sets the allocated block dimension to the line-height value and returns it, overwriting
        /// any earlier value.
        /// </summary>
        public virtual int recalculateBlockProgressionDimension()
        {
            allocation_block_progression_dimension = get(Ids.LINE_HEIGHT).getMps(this);
            return allocation_block_progression_dimension;
        }
        public bool getPending() { return _pending; }
        public void setPending(bool pending) { _pending = pending; }
        /// <summary>
        /// The number of the basic link this node is inside; 0 when it is in none. It is held in
        /// the inherited hyperlinknumber property, so the words of a link take it from the link.
        /// </summary>
        public long getHyperlinkNumber() { return getHasProperty(Ids.HYPERLINKNUMBER) ? IntHelper.intFromString(get(Ids.HYPERLINKNUMBER).getString(this)) : 0; }
        /// <summary>
        /// Stored as a string attribute that getHyperlinkNumber parses back, so setting 0 makes
        /// getInsideABasicLink false.
        /// </summary>
        public void setHyperlinkNumber(long val) { setAttribute(Ids.HYPERLINKNUMBER, IntHelper.stringFromLong(val)); }
        /// <summary>
        /// The internal-destination of the link this node is inside, or null when there is none.
        /// </summary>
        public string getHyperlinkInternalDestination() { return getHasProperty(Ids.INTERNAL_DESTINATION) ? get(Ids.INTERNAL_DESTINATION).getString(this) : null; }
        /// <summary>
        /// Stored as the internal-destination attribute that getHyperlinkInternalDestination reads
        /// back.
        /// </summary>
        public void setHyperlinkInternalDestination(string dest) { setAttribute(Ids.INTERNAL_DESTINATION, dest); }
        /// <summary>
        /// A plain field, independent of the hyperlink attributes; it changes only through
        /// setHyperlinkWritten.
        /// </summary>
        public bool getHyperlinkAlreadyWritten() { return _hyperlink_has_been_written; }
        public void setHyperlinkWritten(bool value) { _hyperlink_has_been_written = value; }
        public bool getInsideABasicLink() { return getHyperlinkNumber() != 0; }
        /// <summary>
        /// The base version returns the width already allocated without recomputing it.
        /// </summary>
        public virtual int recalculateWidth() { return allocation_inline_progression_dimension; }
        public virtual int expandFirstCharBy(int increase) { return 0; } //returns the total increase in the length of the area
        public virtual int increaseWidthOfEachCharExceptFirst(int increase) { return 0; } //returns the total increase in the length of the area
        public virtual bool addAssociatedFloatToContainingNRA(AreaStack stack) { return false; }
        public virtual void OnRepositioned(int old_allocation_offset_start_edge, int old_allocation_offset_before_edge) { }
        
        public virtual int getContentWidthEstimate() { return 0;} // for drop-caps

        public virtual bool getRequiresBidiOrShaping() { return false; }
        
        /// <summary>
        /// When a node moves onto a line from a parent that is not a line, the inherited properties
        /// of its inline ancestors are copied in first; this must run before base.setParent, while
        /// getParent still returns the old parent. Example: a word under inline A under inline B
        /// under a block collects [A, B], stops at the block, then copies from A again as the one
        /// level above. Moving from one line to another, or from no parent, copies nothing.
        /// </summary>
        public override ObjectWithAttributes setParent(ObjectWithAttributes new_parent) 
        {
            if (new_parent is FOLine)
            {
                ObjectWithAttributes my_parent = getParent();
                if (my_parent != null && !(my_parent is FOLine))
                {
                    GenericList path_to_block = new GenericList();
                    for (ObjectWithAttributes oa = getParent(); oa != null; oa = oa.getParent())
                    {
                        if (oa is BlockLevelNode)
                            break;
                        path_to_block.push_back(oa);
                    }
                    copyInheritedObjectsFrom(path_to_block);
                    copyOneLevelAboveFrom(getParent());
                }
            }
            return base.setParent(new_parent);
        }
        /// <summary>
        /// Takes the inherited properties of the former parent, keeping the ones this node set
        /// itself. The walk in setParent stops at a block, so this also covers a block parent.
        /// </summary>
        void copyOneLevelAboveFrom(ObjectWithAttributes parent)
        {
            if (parent == null)
                return;
            GenericList one_level = new GenericList();
            one_level.push_back(parent);
            copyInheritedObjectsFrom(one_level);
        }
        /// <summary>
        /// Having a visibility property at all, whatever its value, makes the node render even when
        /// it has no content.
        /// </summary>
        public virtual bool getRenderEvenIfEmpty() {
            if (getHasProperty(Ids.VISIBILITY))
                return true;
            return false;
        }
        public virtual void truncateToLength(int max_length) { }

        public InlineLevelNode setInlineSplitByBlock(bool arg) { _inline_is_split_by_block = arg; return this; }
        public bool getSplitByBlock() { return _inline_is_split_by_block; }
        
        public bool getFirstChildWeAre() { return _first_child_we_are; }
        public void setFirstChildWeAre(bool value) { _first_child_we_are = value; }

        /// <summary>
        /// A node with no background colour of its own takes the colour of the innermost prevailing
        /// inline that has one, because the outermost-first list is walked reversed; example:
        /// prevailing [A red, B blue] gives blue. Background traits are recalculated only when a
        /// colour was copied.
        /// </summary>
        public void getOwnBackgroundFromNested()
        {
            if (_prevailing_inlines == null)
                return;
            if (getHasProperty(Ids.BACKGROUND_COLOR))
                return;
            foreach (FOInline i in _prevailing_inlines.reversed())
            {
                if (i.getHasProperty(Ids.BACKGROUND_COLOR))
                {
                    setAttribute(Ids.BACKGROUND_COLOR, i.get(Ids.BACKGROUND_COLOR).getColor(i));
                    calcBackgroundTraits();
                    break;
                }
            }
        }

        public virtual bool getNaturalLanguageBreaksKeepWithNext() { return true; }
        public virtual bool getNaturalLanguageBreaksKeepWithPrev() { return true; }

        public Edge addLeadingEdge(FOInline inline, InlineStartMarker ism) { Edge e_out = new Edge(inline, ism); leading_edges.push_back(e_out); return e_out; }
        public Edge addTrailingEdge(FOInline inline, InlineEndMarker ism) { Edge e_out = new Edge(inline, ism); trailing_edges.push_back(e_out); return e_out; }
        /// <summary>
        /// Adds the given Edge object itself, so deactivating it through one node deactivates it
        /// for every node whose list holds it.
        /// </summary>
        public void addTrailingEdge(Edge edge) { trailing_edges.push_back(edge); }

        public GenericList getLeadingEdges() { return new GenericList(leading_edges); }
        public GenericList getTrailingEdges() { return new GenericList(trailing_edges); }

        /// <summary>
        /// Only activated edges count, and inlines are matched by reference, not by equality.
        /// </summary>
        public bool getContainsActivatedLeadingInline(FOInline inline)
        {
            foreach (Edge e in leading_edges)
            {
                if (e.activated && object.ReferenceEquals(e.inline, inline))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A node placed again gets new, activated edges for the same inlines and markers, so it
        /// shares no edge state with the part placed before.
        /// </summary>
        public void generateNewEdges(RenderingContext rc)
        {
            // Edges that were deactivated come back activated, because each copy goes through the
            // Edge constructor.
            GenericList old_leading = leading_edges, old_trailing = trailing_edges;
            leading_edges = new GenericList();
            trailing_edges = new GenericList();
            foreach (Edge e in old_leading) leading_edges.push_back(new Edge(e.inline, e.start_marker));
            foreach (Edge e in old_trailing) trailing_edges.push_back(new Edge(e.inline, e.start_marker));
        }

        public int getSumOfActiveEdges() { return getSumOfLeadingEdges() + getSumOfTrailingEdges(); }
        /// <summary>
        /// Adds the inline widths of activated markers only; example: two edges of widths 300 and
        /// 500 with the second deactivated sum to 300. An empty list gives 0.
        /// </summary>
        int getSumOf(GenericList edges)
        {
            int sum = 0; 
            foreach (Edge e in edges)
            {
                if (e.activated)
                    sum += e.start_marker.allocation_inline_progression_dimension;
            }
            return sum; 
        }
        public int getSumOfLeadingEdges() { return getSumOf(leading_edges); }
        public int getSumOfTrailingEdges() { return getSumOf(trailing_edges); }
        /// <summary>
        /// Clears only the first activated trailing edge for that inline, so if one inline appears
        /// twice the second edge still counts.
        /// </summary>
        public void deactivateTrailingEdge(FOInline inline)
        {
            foreach (Edge e in trailing_edges)
            {
                if (e.activated && object.ReferenceEquals(e.inline, inline))
                {
                    e.activated = false;
                    break;
                }
            }
        }
        /// <summary>
        /// For each inline named in the given edges, every matching activated trailing edge here is
        /// deactivated, except that on the last word of a line an inline that retains its end
        /// border on split keeps its edge. Returns at once when this node has no trailing edges.
        /// </summary>
        public void deactivateTheseTrailingEdges(GenericList in_trailing_edges, bool last_word_on_line)
        {
            if (trailing_edges.empty())
                return;
            foreach (Edge in_edge in in_trailing_edges)
            {
                if (in_edge.inline == null) //null for an edge inline start markers used for absolute positioning
                    continue;
                foreach (Edge e in trailing_edges)
                {
                    if (e.activated && object.ReferenceEquals(in_edge.inline, e.inline))
                    {
                        if (!last_word_on_line)
                            e.activated = false;
                        else if (!e.inline.getRetainEndBorderOnSplit())
                            e.activated = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the same list object when it is empty, otherwise a new list of only the
        /// activated edges in their original order.
        /// </summary>
        public GenericList removeInactiveEdges(GenericList edges)
        {
            if (edges.empty())
                return edges;
            GenericList actives = new GenericList();
            foreach (Edge e in edges)
            {
                if (e.activated)
                    actives.push_back(e);
            }
            return actives;
        }
        /// <summary>
        /// After this both edge lists hold only activated edges, so deactivated ones no longer
        /// appear in either list.
        /// </summary>
        public void removeInactiveEdges()
        {
            leading_edges = removeInactiveEdges(leading_edges);
            trailing_edges = removeInactiveEdges(trailing_edges);
        }
    }
}
