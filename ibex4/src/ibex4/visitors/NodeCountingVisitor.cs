using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.visitors {
	/// <summary>
	/// walk a tree and count non-pcdata nodes and check for empty
	/// used to check for and remove empty IndexRefs
	/// </summary>
	internal class NodeCountingVisitor : VisitorWithStack {
		int _count;

		public NodeCountingVisitor() {
			}
        public override bool getVisitFormattedElements(){
			return false;
			}
        public override bool getVisitInlineContent(){
			return false;
			}
		public override void visit(ObjectWithAttributes area){
			// PCDATA nodes are not counted. The count keeps growing across walks until reset is
			// called.
			if(!(area is PCDATA)){_count++;}
			}
		/// <summary>
		/// after walk, read out the result
		/// </summary>
		/// <returns></returns>
		public int getCount(){return _count;}
		/// <summary>
		/// reuse me
		/// </summary>
		public void reset(){_count=0;}
		}
	}
