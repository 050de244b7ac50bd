/*
 * Adds a dynamic-content flag to block-or-inline nodes; the flag starts false, both accessors are
 * virtual, and updateDynamicContent does nothing unless a subclass overrides it.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    abstract class FONodeWithDynamicContent : BlockOrInlineLevelNode
    {
        bool _objectHasDynamicContent;
        public FONodeWithDynamicContent(RenderingContext rc) : base(rc) { }
        public virtual bool getHasDynamicContent() { return _objectHasDynamicContent; }
        public virtual void setHasDynamicContent(bool value) { _objectHasDynamicContent = value; }
        public override System.Object Clone() { FormattingObject c = (FormattingObject)base.Clone(); return c; }
        public virtual void updateDynamicContent(RenderingContext rc) { }
    }
}
