namespace ibex4.collections
{
    /// <summary>
    /// Each method of this class is in the order in which it is
    /// called by extending classes.  All methods are virtual
    /// so extending classes need only implement the
    /// methods they need to.
    /// </summary>
    internal abstract class ListCounter
    {
        /// <summary>
        /// By default every item counts toward the total.
        /// </summary>
        public virtual bool include_in_total(object test)
        {
            return true;
        }

        /// <summary>
        /// By default the walk never stops early; override this to return true at the item where
        /// counting should end.
        /// </summary>
        public virtual bool break_out(object test)
        {
            return false;
        }
    }
}
