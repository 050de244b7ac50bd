using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.layout;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects{
	internal abstract class InlineLevelNode : FONodeWithDynamicContent, AnObjectWithBorders{
		public int ascender=0; //from font
		public int baseline_shift=0;//from baseline-shift
		public bool consider_baseline_shift=false;
		public int descender=0; //from font
		public int half_leading=0;

		private float _fontsSize;
		/// <summary>
		/// used to index into a FontLibrary
		/// </summary>
		short _font_handle;
		/// <summary>
		/// what this indicates is that there is a balance between the width
		///of the single letter box and the potential width of a word, where
		///if a word were to appear it might force the line to move.
		///No assumption on how many blank spaces a word creeps over the
		///end of a word can be made.
		///
		///Maximum 2 letters - if we have  [ [ then we treat the first loosely
		///and allow it to be placed in the left margin and so no justification is
		///applied to it.
		/// 
		/// </summary>
		/// <returns></returns>
		public int inline_raw_space_start;


		/// <summary>
		/// used for leaders only
		/// </summary>
		public int inline_raw_space_end;
		/// <summary>
		/// the adjusted margin -
		/// used to position the punctuation boxes relative to the words
		/// </summary>
		public int inline_space_start;
		public bool inline_retain_space_start;

		public bool inline_retain_space_end;

		/// <summary>
		/// used to ensure correct positioning of inline puctuation on RHS
		/// of a line. Space always has precedence over punctuation, but when
		/// two kinds of punctuation meet, this is set indicate which one wins.
		/// = 2 == preferred to a boundary condition
		/// = 1 == slight preference
		/// = -1 == favour the least
		/// = -2 == terrible thing - do not break the line
		/// 
		/// -2 means TERRIBLE TO ALLOW A BREAK ON THIS ONE
		/// </summary>
		public int inline_precedence_left=0;

		/// <summary>
		/// set <==> force to 2
		/// </summary>
		public bool inline_precedence_left_is_forced=false;
		/// <summary>
		/// not used yet
		///*FOR TEXTAREAS ONLY*
		/// used to ensure correct positioning of inline puctuation on RHS
		/// of a line. Space always has precedence over punctuation, but when
		/// two kinds of punctuation meet, this is set indicate which one wins.
		/// = 2 == preferred to a boundary condition
		/// = 1 == slight preference
		/// = -1 == favour the least
		/// = -2 == terrible thing - do not break the line
		/// </summary>
		public int textarea_precedence_right = 0;

		/// <summary>
		/// set <==> force to 2
		/// </summary>
		public bool textarea_precedence_right_is_forced=false;

		/// <summary>
		/// x deferred adjustment
		/// </summary>
		public int textarea_deferred_parent_x=0;
		/// <summary>
		/// y deferred adjustment
		/// </summary>
		public int textarea_deferred_parent_y=0;
		/// <summary>
		/// if set then the positioning of this item is deferred until
		/// the line completes (is overwritten by later whitespace application) 
		/// </summary>
		public bool textarea_is_deferred=false;
		
		private long _containing_hyperlink_number=0L;
		private string _hyperlink_internal_destination=null;
		private bool _hyperlink_has_been_written;

		private Link _link=null;
		private bool _pending=false;
		private eBaseline _alignment_baseline;
		/// <summary>
		/// The font metrics, spacing and hyperlink fields all start at zero, false or null until
		/// layout fills them in.
		/// </summary>
		public InlineLevelNode(RenderingContext rc) : base(rc) {
		}
		/// <summary>
		/// every inline works out its own width
		/// </summary>
		/// <param name="rc"></param>
		/// <param name="previousOnLine"></param>
		public abstract void calculateWidth(RenderingContext rc,InlineLevelNode previousOnLine);
		/// <summary>
		/// overrided by words - how many letters can a word span
		/// over a page break
		/// </summary>
		/// <returns></returns>
		public virtual int getLetterCount(){return 0;}
		/// <summary>
		/// all text is data whether visible or white
		/// but some data has no letters. examples
		/// include xref bookmark BasicLinks without text, absolutes 
		/// </summary>
		/// <returns></returns>
		public virtual bool getHasAnyLetters(){return false;}

		/// <summary>
		/// each character MUST know its fontSize, as the lowest sized
		/// character on the line decides where to put all the text
		/// on that line
		/// </summary>
		/// <param name="size"></param>
		/// <returns>this - cascadeable</returns>
		public float getFontSize(){return(_fontsSize);}
		/// <summary>
		/// Returns this so that setters can be chained.
		/// </summary>
		public InlineLevelNode setFontSize(float size){
			_fontsSize=size;
			return(this);
			}
		/// <summary>
		/// set the lookup table value to the index of this guys font in it
		/// </summary>
		/// <param name="font_handle"></param>
		public InlineLevelNode setFontHandle(short font_handle){_font_handle=font_handle; return(this);}
		/// <summary>
		/// font handle for the font index
		/// </summary>
		/// <returns></returns>
		public short getFontHandle(){return(_font_handle);}
		public virtual bool getNeedsBidi(RenderingContext rc){return false;}
		/// <summary>
		/// forces a non -r symbol - override if this is descendent uses bidi
		/// </summary>
		/// <param name="rc"></param>
		/// <param name="types"></param>
		/// <param name="chars"></param>
		public virtual void appendBidiTypes(RenderingContext rc, GenericList types, GenericList chars){types.push_back(BidiType.ON);chars.push_back((char)' ');}
		/// <summary>
		/// clone us
		/// </summary>
		/// <returns></returns>
		public override object Clone() {FONode quick = (FONode) base.Clone(); return(quick);}
		/// <summary>
		/// chars and space override this and indicate if they are whitespace
		/// used by line() in BasicLink
		/// </summary>
		/// <returns></returns>
		public virtual bool getIsWhitespace(){return false;}
		/// <summary>
		///overridden by punct yarns - allows them to opt out of end condition checks
		/// </summary>
		/// <returns></returns>
		public virtual bool getTryAndForceOntoLine(){return false;}
		/// <summary>
		/// get our property and define it into an internal field
		/// our height contribution to a line.  which baseline are we
		/// aligned to?
		/// </summary>
		/// <returns></returns>
		public eBaseline calculateAlignmentBaseline(){
			// The field is reset to dominant on every call. Only these five exact, case-sensitive
			// strings change it, so any other value, including null, leaves dominant.
			string how =get(92).getString(this);
			_alignment_baseline = eBaseline.dominant;//default
			if("before-edge".Equals(how)){
				_alignment_baseline = eBaseline.before_edge;
			}else if("text-before-edge".Equals(how)){
				_alignment_baseline = eBaseline.text_before_edge;
			}else if("after-edge".Equals(how)){
					_alignment_baseline = eBaseline.after_edge;
			}else if("text-after-edge".Equals(how)){
					_alignment_baseline = eBaseline.text_after_edge;
			}else if("middle".Equals(how)){
					_alignment_baseline = eBaseline.middle;
				}
			return _alignment_baseline;
		}
		/// <summary>
		/// the baseline worked out by calculateAlignmentBaseline()
		/// </summary>
		/// <returns></returns>
		public eBaseline getAlignmentBaseline(){return _alignment_baseline;}
		/// <summary>
		/// define this so I can disagree with the declaration
		/// of only containing text - these blocks do contain things
		/// inside their area like image nodes.
		/// </summary>
		/// <returns></returns>
		public virtual height_source getHeightSource(){
			return height_source.font_size;
			}
		/// <summary>
		/// inlines are common and override this
		/// </summary>
		/// <returns></returns>
		public virtual int recalculateBlockProgressionDimension(){
			// The result is stored in the allocation field as well as returned, so later reads of
			// allocation_block_progression_dimension see this value.
			allocation_block_progression_dimension = get(66).getMps(this);
			return allocation_block_progression_dimension;
			}
		/// <summary>
		/// used by inline wscollapse
		/// only uses external margins
		/// </summary>
		/// <returns></returns>
		public int getWidthIncludingLeftMargin(){
			// Only the start-side space is added. Example: width 500 and inline_space_start 120
			// give 620.
			return allocation_inline_progression_dimension+inline_space_start;
			}
		/// <summary>
		/// never say a non-basic display area should be left pending
		/// as the height may change
		/// </summary>
		/// <returns></returns>
		public bool getPending(){return _pending;}
		public void setPending(bool pending){_pending = pending;}
		public void setLink(Link link){_link = link;}
		/// <summary>
		/// to allow access to the destination link
		/// </summary>
		/// <returns></returns>
		public Link getLink(){return _link;}
		/// <summary>
		/// By default this returns the current allocation unchanged. Overrides are expected to
		/// recompute it.
		/// </summary>
		public virtual int recalculateWidth(){
			return allocation_inline_progression_dimension;
		}
		/// <summary>
		/// if this span is expandable then do so and return
		/// the number of mps it was increased by
		/// </summary>
		/// <param name="increase"></param>
		/// <returns></returns>
		public virtual int expandFirstCharBy(int increase){
			// Zero means no expansion took place. Callers can subtract the returned amount from
			// what they still need to spread.
			return 0;
		}

		/// <summary>
		/// if this span is expandable then do so and return
		/// the number of mps it was increased by
		/// </summary>
		/// <param name="increase"></param>
		/// <returns></returns>
		public virtual int increaseWidthOfEachCharExceptFirst(int increase){
			return 0;
		}
		/// <summary>
		/// return <number> if we are INSIDE a basic link (that means would get into the object stack) 
		/// else returns NONE_INLINE
		/// </summary>
		public long getHyperlinkNumber(){return _containing_hyperlink_number;}

		/// <summary>
		/// return <destname> if we are INSIDE a basic link (that means would get into the object stack) 
		/// else returns null;
		/// </summary>
		public string getHyperlinkInternalDestination(){return _hyperlink_internal_destination;}
		/// <summary>
		/// the unique number for this inline
		/// </summary>
		/// <param name="val"></param>
		public void setHyperlinkNumber(long val){_containing_hyperlink_number = val;}
		/// <summary>
		/// the internal destination we are INSIDE
		/// </summary>
		/// <param name="dest"></param>
		public void setHyperlinkInternalDestination(string dest){ _hyperlink_internal_destination = dest;}

		/// <summary>
		/// if any iotas(letters, leaders, frules) render for this link
		/// set this to true 
		/// </summary>
		/// <returns></returns>
		public bool getHyperlinkAlreadyWritten(){
			return _hyperlink_has_been_written;
		}
		public void setHyperlinkWritten(bool value){
			_hyperlink_has_been_written = value;
		}

		/// <summary>
		/// used by inline_wscollapse 
		/// </summary>
		/// <returns></returns>
		public bool getInsideABasicLink(){
			// A hyperlink number of 0 means this node is not inside a basic link.
			return !(_containing_hyperlink_number==0);
		}

		/// <summary>
		/// override this in floats to ADD them do the containing
		/// non-replaced area - ie single column use-page-i-m
		/// SINGLE column has no effect so need not concern itself
		/// with the page writing engine.
		/// </summary>
		/// <param name="stack"></param>
		/// <returns></returns>
		public virtual bool addAssociatedFloatToContainingNRA(AreaStack stack){return false;}
		/// <summary>
		/// override in BasicDisplayArea to cloe children properly
		/// </summary>
		/// <param name="old_allocation_offset_start_edge"></param>
		/// <param name="old_allocation_offset_before_edge"></param>
		public virtual void OnRepositioned(int old_allocation_offset_start_edge, int old_allocation_offset_before_edge){
			}
		/// <summary>
		/// an estimate of the width of the meat of this thing 
		/// so a char, word or kinn is the letters
		/// so that boundary conditionc columnwidth can be considered
		/// the meat of these thngs
		/// </summary>
		/// <returns></returns>
		public virtual int getContentWidthEstimate(){
			return 0;
		}

		public virtual bool getRequiresBidi(){
			return false;
		}
		/// <summary>
		/// overriden to look back up the tree if needed to get the INHERITED PROPERTIES
		/// intio us!
		/// </summary>
		/// <param name="new_parent"></param>
		/// <returns></returns>
		public override ObjectWithAttributes setParent(ObjectWithAttributes new_parent){
			ObjectWithAttributes ret;
			// Inherited properties are only copied when the node moves under a line from a parent
			// that is not a line. With no parent, or when moving from line to line, nothing is
			// copied.
			if(new_parent is FOLine){
				ObjectWithAttributes existing_parent = getParent();
				if(existing_parent != null && !(existing_parent is FOLine)){
					// The list holds ancestors from the nearest outward and stops before the first
					// BlockLevelNode, which is not included.
					GenericList stack= new  GenericList(); //walk up tree gathering non-Line objects
					for(
						ObjectWithAttributes op=getParent();
						op!=null;
						op=op.getParent()
						){
						if(op is BlockLevelNode){break;}
						stack.push_back(op);
						}
					// This must run before base.setParent, because once reparented, getParent
					// returns the line and the old chain can no longer be reached.
					copyInheritedObjectsFrom(stack);
					}
				}
			ret = base.setParent(new_parent);
			return ret;
			}
		}
	}
