namespace xslfo.logical.blocks
{
    /// <summary> <p></p>This is the root class for objects like xslfo::logical::blocks::Text
    /// xslfo::logical::blocks::Divider and xslfo::logical::blocks::Image.</summary>
    internal abstract class Block : xslfo.logical.ObjectWithContent, System.ICloneable
    {
        /// <summary>
        /// UNFORMATTED (-1) marks a block not yet formatted to any width.
        /// forceFormatToWidthToBeCalled puts it back to that value.
        /// </summary>
        protected int formattedToWidth = UNFORMATTED;
        public Block(xslfo.renderer.RenderingContext rc)
            : base(rc)
        {
            this.setHasDynamicContent(false);
            // Ids come from one static counter shared by every Block subclass and start at 1. Each
            // new Block therefore gets a different id within a run, and deep copies can compare
            // objects by it.
            this._uniqueId = _uniqueIdSource++;
        }
        /// <summary> called during deep tree copying to make sure that objects that should stay the same stay the same</summary>
        /// <returns> the unique Id for this object
        /// </returns>
        public long getUniqueId()
        {
            return this._uniqueId;
        }
        /// <summary>
        /// Whether or not it's OK to clear (delete) this <code>Block</code>
        /// because it's been completely and successfully delivered to the
        /// <code>LogicalPage</code> to which it belongs. If it's <i>not</i>
        /// safe to clear this <code>Block</code>, then it belongs on a
        /// <i>pending blocks</i> list until it's safe to clear.
        /// </summary>
        /// <returns>
        /// <code>true</code> if it's safe to clear the <code>Block</code>
        /// and reclaim the resources it's using.
        /// <code>false</code> means the caller should add this object to a
        /// pending <code>Block</code> list in case it's used
        /// again.
        /// </returns>
        public bool canBeCleared()
        {
            // A block can be cleared only when it is neither multi-use nor pending. Both flags
            // start false.
            return (!this.multiUse) && (!this._pending);
        }
        public int getFormattedToWidth()
        {
            return this.formattedToWidth;
        }
        public void forceFormatToWidthToBeCalled()
        {
            this.formattedToWidth = UNFORMATTED;
        }
        public override void dumpPosition()
        {
        }
        public virtual void reset()
        {
        }
        public virtual bool setParentToDocument()
        {
            return true;
        }
        public abstract bool willAnyContentFitInWithoutForcingImpl(int mps);
        private static long _uniqueIdSource = 1;
        private long _uniqueId;
        protected static int UNFORMATTED = -1;
        /// <summary>
        /// Whether or not this <code>Block</code> is in a position to
        /// be cleared.
        /// </summary>
        private bool multiUse = false;
        private bool _pending = false;
        //for sub classes to override
        public abstract void positionObjectsOnPage(xslfo.logical.LogicalPage page);
    }
}
