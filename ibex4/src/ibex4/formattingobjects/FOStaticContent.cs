/*
 * Holds the block-level children of a static-content in the order they are added, and reports
 * empty when there are none. Enumeration walks that same list.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using System.Collections;

/*
  The fo:static-content class <static-content>
  */

namespace ibex4.formattingobjects
{
	
	class FOStaticContent : AbstractFlowOrStaticContent, IContainBlocks, AnObjectWhichDoesNotCreateAreas, IEnumerable
	{
		private GenericList _children = new GenericList();
		
		public FOStaticContent (RenderingContext rc) : base (rc)
		{
	
		}

		public override bool empty()
		{
			return (_children == null || _children.empty());
		}

		public void add (BlockLevelNode child)
		{
			_children.push_back (child);
		}

		public override bool getCanContainBlockLevelChildren() {return true;}

		public IEnumerator GetEnumerator()
		{
			// Guards a null list by handing back the enumerator of a new empty list.
			if (_children == null) {
				return new GenericList().GetEnumerator();
			}
		
			return _children.GetEnumerator();
		}

	}
	
}
