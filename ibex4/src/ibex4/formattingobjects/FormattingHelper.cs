/*
 * Sets the parent of every child in a collection to the object passed as clone, with one overload
 * for GenericList and one for any enumerable.
 */
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal
    class FormattingHelper
    {
        public static
        void setParentOfAllChildrenInCollection( ObjectWithAttributes clone, GenericList children )
        {
            // An empty list leaves every parent unchanged.
            if ( !GenericList.empty( children ) )
            {
                foreach(ObjectWithAttributes o in children)
                {
                    o.setParent( clone );
                }
            }
        }

        public static 
        void setParentOfAllChildrenInCollection( ObjectWithAttributes clone, System.Collections.IEnumerable children )
        {
            if (children == null) {
				return;
			}

            // Every element must be a BlockOrInlineLevelNode; the foreach cast throws for any
            // other type.
            foreach(BlockOrInlineLevelNode o in children)
            {
                o.setParent( clone );
            }
        }
    }
}
