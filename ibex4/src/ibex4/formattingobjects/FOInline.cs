using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects {
	internal class FOInline : InlineLevelNode, ICloneable, ITextDestination,IContainBlocks {
		private static long __idseed = 101L;
		private long _id;

		private GenericMap _creation_attributes = new GenericMap();

		public FOInline(RenderingContext rc) : base(rc) {
			// Ids stay within int range. The seed restarts at 0 once it passes Int32.MaxValue, so
			// ids can repeat after that.
			if (__idseed > Int32.MaxValue) {__idseed = 0;}
			_id = __idseed++;
			}

		/// <summary>
		/// have to override clone to ensure parent is set properly
		/// </summary>
		/// <returns></returns>
		public override object Clone() {FOInline quick = (FOInline) base.Clone();
			// With no child list, the clone shares the base-cloned state as it is.
			if(_children!=null){
				quick._children = (GenericList)_children.Clone();
				// The children in the cloned list now point at the clone as their parent.
				setParentOfAllChildrenInCollection(quick,quick._children);
				}
				return(quick);
			}
		/// <summary>
		/// may set id when element is created
		/// </summary>
		/// <returns></returns>
		public long getInlineId(){
			return _id;
		}
		/// <summary>
		/// used to walk up the tree to get the property - we only 
		/// know how to hold one
		/// </summary>
		/// <returns></returns>
		public eWhitespaceTreatment getWhitespaceTreatment(){
			// The first three treatments come from the enclosing block when it is an
			// ITextDestination. Otherwise these fixed defaults apply.
			BlockLevelNode parent = getContainingBlockLevelNode();
			if(parent!=null && parent is ITextDestination){
				return((ITextDestination)parent).getWhitespaceTreatment();
				}
			return(eWhitespaceTreatment.ignore_if_surrounding_linefeed);
			}
		public eLinefeedTreatment getLinefeedTreatment(){
			BlockLevelNode parent = getContainingBlockLevelNode();
			if(parent!=null && parent is ITextDestination){
				return((ITextDestination)parent).getLinefeedTreatment();
				}
			return(eLinefeedTreatment.ignore);
			}
		public override void calculateWidth(RenderingContext rc,InlineLevelNode previousOnLine){
			}
		/// <summary>
		/// used to walk up the tree to get the property - we only 
		/// know how to hold one
		/// </summary>
		/// <returns></returns>
		public eWhitespaceCollapse getWhitespaceCollapse(){
			BlockLevelNode parent = getContainingBlockLevelNode();
			if(parent!=null && parent is ITextDestination){
				return((ITextDestination)parent).getWhitespaceCollapse();
				}
			return(eWhitespaceCollapse.collapse);
			}
		/// <summary>
		/// override to declare child
		/// </summary>
		/// <param name="child"></param>
		public void push_back(InlineLevelNode child){
			if(child!=null){
				// A null child is ignored. The parent is set before the child is added to the
				// list.
				child.setParent(this);
				base.push_back(child);
				}
			}
		public virtual bool hasAnyText(){
			return !GenericList.empty(_children);
			}
		public override bool getNeedsBidi(RenderingContext rc){
			// True as soon as any direct child needs bidi. Nested inlines answer for their own
			// children.
			if(GenericList.empty(_children)){return false;}
			foreach(InlineLevelNode child in _children){
				if(child.getNeedsBidi(rc)){return true;}
				}
			return false;
			}
		public override void appendBidiTypes(RenderingContext rc,GenericList types, GenericList chars){
			if(GenericList.empty(_children)){return;}
			rc.getBidiTypeResolver();
			foreach(InlineLevelNode child in _children){
				child.appendBidiTypes(rc,types,chars);
				}
			}

		public override bool getCanContainCharacterData() {
			return(true);
			}
		/// <summary>
		/// get out letter count
		/// </summary>
		/// <remarks>overrides default behaviour of 0</remarks>
		/// <returns></returns>
		public override int getLetterCount(){
		if(GenericList.empty(_children)){return 0;}
			int ret =0;
			foreach(InlineLevelNode child in _children){
				ret += child.getLetterCount();
				}
			return ret;
			}
		public override bool getAllowsText(){
			return(true);
			}
		public override string getDescriptionForErrorMessages(){
			return("inline");
			}
		public virtual bool getRenderEvenIfEmpty(){
			// Only whether property 215 is present counts, not its value.
			if(getHasProperty(215)){
				return true;
				}
			return false;
			} 
		public override bool getCanContainBlockLevelChildren() {
			return(true);
			}
		/// <summary>
		/// requires this to be a BLockLevelNode is impossible
		/// </summary>
		/// <param name="block"></param>
		public void add(BlockLevelNode block){
			base.push_back(block);
			}
		public override bool getCanContainInlineLevelChildren(){
			return(true);
			}
		/// <summary>
		/// inline nodes still need to store results for all interesting children
		/// </summary>
		/// <param name="rc"></param>
		/// <param name="depth"></param>
		/// <returns></returns>
		public override AutoData getCalculateAutoDataImpl(RenderingContext rc,int depth){
			AutoData ret = new AutoData();
			// Explicit widths win, and children are not examined at all.
			bool explicitly=checkForSpecifiedWidths(ret);
			if(explicitly){return ret;}//#######################################
			if(GenericList.empty(_children)){return ret;}
			bool no_wrap = "no-wrap".Equals(get(114).getSpecifiedWithUnits());
			foreach(BlockOrInlineLevelNode child in _children){
				if(child is InlineLevelNode){
					AutoData c = child.getCalculateAutoDataImpl(rc,depth);
					// Border and padding are added to each child's longest word before combining,
					// and this changes the child's own AutoData.
					int im=getBorderAndPaddingInline();
					if(c!=null){
						c.longest_word_mps +=im;
						ret.all_words_mps			+= c.all_words_mps;
						// Without wrapping, the children cannot break apart, so their longest
						// words add up. Example: 300 and 200 with 10 of border and padding give
						// 310+210=520. With wrapping, the result is the maximum, 310.
						if(no_wrap){
							ret.longest_word_mps 		+= c.longest_word_mps;
							}else{
							ret.longest_word_mps 		= Math.Max(ret.longest_word_mps,c.longest_word_mps);
							}
						ret.maximum_width_specified	= Math.Max(ret.maximum_width_specified,c.maximum_width_specified);
						ret.minimum_width_specified	= Math.Max(ret.minimum_width_specified,c.minimum_width_specified);
						}
					}else if(child is BlockLevelNode){
					AutoData c = child.getCalculateAutoDataImpl(rc,depth);
					//BP to longest_word ONLY - wherever we add w o t ad we
					//add BP longest_word to it
					int im=getBorderAndPaddingInline();
					if(c!=null){
						c.longest_word_mps +=im;
						// Blocks stack rather than sit side by side, so all_words takes the
						// maximum instead of the sum.
						ret.all_words_mps			= Math.Max(ret.all_words_mps,c.all_words_mps);			;
							ret.longest_word_mps 		= Math.Max(ret.longest_word_mps,c.longest_word_mps);
						ret.maximum_width_specified	= Math.Max(ret.maximum_width_specified,c.maximum_width_specified);
						ret.minimum_width_specified	= Math.Max(ret.minimum_width_specified,c.minimum_width_specified);
						}					
					}
				}
			return ret;
			}
		public override bool getHeightPropertyAppliesToThisElement(int which_call){
			return true;
			}
		/// <summary>
		/// a random block got pushed inside me after index p and ended up firing a column break
		/// get it out
		/// if any child is an FOINLINE with a EMPTY list after clearing it out fully
		/// remove it as it is just a bastardized block level list entry
		/// </summary>
		/// <param name="block"></param>
		public void removeRecursively(BlockLevelNode block){
			int p=0;
			bool found=false;
			for(; p < _children.size();p++){
				// Matched by reference, not by equality.
				if(object.ReferenceEquals(
					block,_children.getAt(p))){
					found=true;
					break;
					}
				}
			if(found){//simple case - it is my direct child
				_children.remove_first(p+1);
				}else{
				// When the block is not a direct child, only the first child is searched, and only
				// if it is an FOInline. A nested inline that is left empty is removed.
				if(!empty()){
					ObjectWithAttributes ch = (ObjectWithAttributes)_children.first();
					if(ch is FOInline){
						FOInline i = (FOInline)ch;
						i.removeRecursively(block);
						if(i.empty()){
							_children.remove_first();
							}
						}
					}
				}
			}
		/// <summary>
		/// used by objects on the toc etc to hold an IMMUTABLE copy of the base
		/// properties at the point the user created it
		///these are used when creating large numbers of instances of base links on 
		///an index etc to save bloat of the doc tree
		/// if the map is not null then the clone is CLONED from the map
		/// </summary>
		/// <param name="map">can be null</param>
		/// <returns></returns>
		public FOInline setCreationAttributes(GenericMap map){
			// Null clears the attributes. Otherwise a clone is stored, so the caller's map object
			// is not kept.
			if(map==null){
				_creation_attributes = null;
				}else{
				_creation_attributes=(GenericMap)map.Clone();
				}
			return this;
			}
		/// <summary>
		/// see above
		/// </summary>
		/// <returns></returns>
		public GenericMap getCreationAttributes(){
			return _creation_attributes;
			}

		}
	}
