/*
 * Carries per-call layout state passed down as children are laid out: the _mps value, top-of-page
 * and top-of-column flags, padding, orphans, clipping and parent. A child context is usually built
 * with the copy constructor, then adjusted from its parent through setAtTopOfPage and
 * setChildContextMPSFromParentContext.
 */
using ibex4.logical;
using ibex4.layout;
namespace ibex4.utils {
    internal class CacheEntry {

        public ObjectWithAttributes source;
        public string field;
        public int value;
        public ObjectWithAttributes parent;
    }

    internal class GetAreaContext {
        public ObjectWithAttributes parent;

        private int _mps;
        private bool _at_top_of_page;
        private bool _at_top_of_column;
        public int padding;
        public int orphans;
        public bool clipping;

        public GetAreaContext() {
        }

        public GetAreaContext(int mps, bool at_top_of_page, bool at_top_of_column) {
            this._mps = mps;
            this._at_top_of_page = at_top_of_page;
            this._at_top_of_column = at_top_of_column;
        }

        /// <summary>
        /// Copies every field, so a child starts with the parent's values until they are adjusted.
        /// </summary>
        public GetAreaContext(GetAreaContext other) {
            this._mps = other._mps;
            this._at_top_of_page = other._at_top_of_page;
            this._at_top_of_column = other._at_top_of_column;
            this.padding = other.padding;
            this.clipping = other.clipping;
            this.orphans = other.orphans;
            this.parent = other.parent;
        }


        public bool getAtTopOfPage() {
            return this._at_top_of_page;
        }

        public bool getAtTopOfColumn() {
            return this._at_top_of_column;
        }

        public GetAreaContext setAtTopOfPage(bool value) {
            this._at_top_of_page = value;
            return this;
        }

        public GetAreaContext setAtTopOfColumn(bool value) {
            this._at_top_of_column = value;
            return this;
        }

        public int getMps() {
            return this._mps;
        }

        public void setMps(int mps) {
            this._mps = mps;
        }

        /// <summary>
        /// The child stays at the top of the page only if the parent was, and the solution either
        /// lays its children horizontally or has no sub-solutions so far.
        /// </summary>
        public void setAtTopOfPage(GetAreaContext parent_context, Solution solution) {
            if (!parent_context._at_top_of_page) {
                 this._at_top_of_page = false;
                 return;
             }
             if (solution.getChildrenAreHorizontal()) {
                 this._at_top_of_page = true;
                 return;
             }
             if (solution.getSubSolutionCount() == 0) {
                 this._at_top_of_page = true;
                 return;
             }
             this._at_top_of_page = false;
        }

        /// <summary>
        /// Parent _mps 1000, space_before 50 and parent padding 10 give 940.
        /// </summary>
        public void setChildContextMPSFromParentContext(GetAreaContext parent_context, ObjectWithAttributes parent_object) {
            this._mps = parent_context.getMps() - parent_object.space_before - parent_context.padding;
        }

        public void reduceMpsBy(int delta) {
            this._mps -= delta;
        }
    }
}
