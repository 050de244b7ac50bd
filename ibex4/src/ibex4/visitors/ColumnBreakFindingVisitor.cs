using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.logical;

namespace ibex4.visitors {
	internal class ColumnBreakFindingVisitor : VisitorWithStack {
		ObjectWithAttributes _object_which_has_the_break;
		bool _at_top_of_page;
		public ColumnBreakFindingVisitor(bool top_of_page){_at_top_of_page=top_of_page;}
        public override bool getVisitFormattedElements(){
			return true;
			}
        public override bool getVisitInlineContent(){
			return false;
			}
		public override void visit(ObjectWithAttributes area){
			if(area is BlockLevelNode){
				BlockLevelNode bnode =(BlockLevelNode)area;
				break_type b=bnode.getPageOrColumnBreakAfter();
				// A break-after is always recorded.
				if(b!=break_type.none){
					_object_which_has_the_break = area;
					}else{
					b=bnode.getPageOrColumnBreakBefore();
					// A break-before counts only for column breaks, and only once the walk has
					// left the top of the page. Page breaks before are never recorded here.
					if(b!=break_type.none){
						//if we are at top of page, break before should not operate
						//but only for column breaks, have to also test for the object being
						//not previously rendered !
						if(b==break_type.column){
							if(!_at_top_of_page){
								_object_which_has_the_break = area;
								}
							}
						}
					}
				}
			}
		public override void pop(){
			// The node on top is checked before base.pop removes it.
			ObjectWithAttributes o = peek();
			if(o!=null && o.allocation_block_progression_dimension>0){
				// Once any popped node has a positive height, the walk stays off the top of the
				// page for the rest of the walk.
				_at_top_of_page=false;//child has real height
				}
			base.pop();
			}
		public bool getFoundPageBreak(){
			// True for both page breaks and column breaks.
			return !(_object_which_has_the_break==null);
			}
		public ObjectWithAttributes getObjectWithBreak(){
			return _object_which_has_the_break;
			}
		public override bool getFinished() {
			// Tells the walker to stop at the first break recorded.
			return(getFoundPageBreak());
			}
		}
	}
