using System;

using ibex4.constants;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.properties.generated;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.spaceresolvers;
using ibex4.interfaces;

namespace ibex4.layout
{
	internal abstract class AbstractInlinePlacer : Placer
	{
		private const short PN_FONT_SIZE=66;
		private const short PN_SPACE_BEFORE=82;
		private const short PN_SPACE_AFTER=83;
		private const short PN_SPACE_END=88;
		private const short PN_SPACE_START=89;
		private const short PN_END_INDENT=104;
		private const short PN_TEXT_INDENT=112;
		private const short PN_WRAP_OPTION=114;
		private const short PN_OVERFLOW=139;
		private const short PN_LEADING=285;
		private const short PN_CONDITIONALITY=286;
		private const int KEEP_SCORE_NATURAL_LANGUAGE=4999;
		private const int KEEP_SCORE_MAX=9999;

		private FOFloatBase _left_side_float=null;
		private FOFloatBase _right_side_float=null;
		protected PlacerBehaviour behaviour;

		public AbstractInlinePlacer(PlacerBehaviour thebehaviour) 
		{
			behaviour=thebehaviour;
		}
		public virtual bool getWordCanBeSplit()
		{
			return false;
		}
		protected virtual void applyTextTransform(AreaStack stack,InlineLevelNode word)
		{
		}
		private void applySpaceStart(InlineLevelNode dest,ObjectWithAttributes source)
		{
			if(source.getHasProperty(PN_SPACE_START))
			{
				dest.inline_raw_space_start=((SpaceStartProperty)source.get(PN_SPACE_START)).@get(PN_LEADING).getMps(source);
				if(dest.inline_raw_space_start!=0)
				{
					SpaceStartProperty   psp=(SpaceStartProperty)source.get(PN_SPACE_START);
					Property c=psp.get(PN_CONDITIONALITY); 
					string conditionality=c.getSpecifiedWithUnits();
					if("retain".Equals(conditionality))
					{
						dest.inline_retain_space_start=true;
						return;
					}//if conditionality = retain
				}
			}//if space start specified
			else if(source.getHasProperty(PN_SPACE_BEFORE))
			{
				dest.inline_raw_space_start=(int)((SpaceBeforeProperty)source.get(PN_SPACE_BEFORE)).getMps(source);
    				dest.inline_retain_space_start=true;
				return;
			}
		}
		private void applySpaceEndFromPrevWord(InlineLevelNode dest,ObjectWithAttributes prev)
		{
			if(prev.getHasProperty(PN_SPACE_END))
			{
				dest.inline_raw_space_start=prev.get(PN_SPACE_END).get(
					PN_LEADING).getMps(prev);
				if(dest.inline_raw_space_start!=0)
				{
					SpaceEndProperty   psp=(SpaceEndProperty)prev.get(PN_SPACE_END);
					Property c=psp.get(PN_CONDITIONALITY); 
					string conditionality=c.getSpecifiedWithUnits();
					if("retain".Equals(conditionality))
					{
						dest.inline_retain_space_start=true;
						return;
					}	
				}
			}//if space end
			else
			{
				if(prev.getHasProperty(PN_SPACE_AFTER))
				{
					dest.inline_raw_space_start=(int)(prev.get(PN_SPACE_AFTER)).getMps(prev);
					dest.inline_retain_space_start=true;
				}
			}
		}
		protected virtual void applySpaceStartAndEnd(InlineLevelNode word,InlineLevelNode prev)
		{
			if(behaviour!=null && word!=null && behaviour.getElementCanHaveSpaceStartAndEnd())
			{
				applySpaceStart(word,word);
			}
			foreach(Edge edge1 in word.leading_edges)
			{
				if(edge1.activated)
				{
					applySpaceStart(word,edge1.inline);
				}
			}

			// Space after the previous word and after its ended inlines is carried onto this
			// word's start. Inlines that still continue into this word, found through a shared
			// trailing edge, are skipped.
			if(prev!=null)
			{
				if(behaviour!=null && word !=null && behaviour.getElementCanHaveSpaceStartAndEnd())
				{
					applySpaceEndFromPrevWord(word,prev);
				}
				foreach(Edge edge in prev.trailing_edges)
				{
					if(edge.activated)
					{
						bool found=false;
						foreach(Edge e in word.trailing_edges)
						{
							if(e.activated)
							{
								if(Object.ReferenceEquals(e.inline,edge.inline))
								{
									found=true;
									break;
								}
							}
						}
						if(!found)
						{
							applySpaceEndFromPrevWord(word,edge.inline);
						}
					}
				}
			}
		}
		protected virtual int shrink(AreaStack stack,int widthSoFar,int proposedWidth,int lineWidth,FOLine currentLine,InlineLevelNode leader)
		{
		        return proposedWidth;//do nothing
		}
		protected eWrap getNoWrap(AreaStack stack, FOBlock block) 
		{
			// the overflow setting only makes sense if noWrap is true
			eWrap noWrap = eWrap.wrap;
			if("no-wrap".Equals(block.get(PN_WRAP_OPTION).getString(block)))
			{
				string o_o = block.get(PN_OVERFLOW).getString(block);
				if("visible".Equals(o_o))
					noWrap=eWrap.no_wrap_visible;
				else if("scroll".Equals(o_o))
					noWrap=eWrap.no_wrap_visible;
				else if("hidden".Equals(o_o))
					noWrap=eWrap.no_wrap_discard;
				else if("auto".Equals(o_o))
					noWrap=eWrap.no_wrap_discard;
				else if("error-if-overflow".Equals(o_o))
					noWrap=eWrap.no_wrap_error;
			}
			return noWrap;
		}
		protected void calculateWidth(RenderingContext rc, InlineLevelNode word)
		{
			word.calculateWidth(rc, null);
		}		

		protected void updateDynamicContent(RenderingContext rc, InlineLevelNode word)
		{
			if(word.getHasDynamicContent())
				word.updateDynamicContent(rc);
		}

		/// <summary>
		/// Builds one keep strength per gap after each line node: entry i is the gap between node i
		/// and node i+1, and the last entry is the gap before new_word. The higher the value, the
		/// less the line should be broken there. An empty or missing line gives an empty array.
		/// </summary>
		private int[] getCostMatrix(FOLine line, InlineLevelNode new_word)
		{
			if(line==null || line.size()==0)
				return new int[0];
			int line_size=line.size();
			int[] matrix=new int[line_size];
			int max=0;
			for(int i=0;i<line_size;i++)
			{
				InlineLevelNode n1=(InlineLevelNode)line.getAt(i);
				InlineLevelNode n2=null;
				if((i+1)<line.size())
					n2=(InlineLevelNode)line.getAt(i+1);
				else
					n2=new_word;
				// matrix[i] may already hold a natural-language score written by the previous
				// iteration, so the gap's strength starts from that value instead of zero.
				int highest_strength_found_on_either_side_of_gap=matrix[i];
				if (n1!=null)
					highest_strength_found_on_either_side_of_gap=Math.Max(highest_strength_found_on_either_side_of_gap,n1.getKeepWithNextStrengthWithinLine());
				if (n2!=null)
					highest_strength_found_on_either_side_of_gap=Math.Max(highest_strength_found_on_either_side_of_gap,n2.getKeepWithPrevStrengthWithinLine());
				int start_column=i;
				int end_column=i;
				// look out for a natural language thing
				if(n1!=null && n2!=null &&!n1.getIsWhitespace())
				{
					InlineLevelNode n=null;
					for(int j=i;j<line.size();j++)
					{
						if(j<(line.size()-1))
							n=(InlineLevelNode)line.getAt(j+1);
						else
							n=new_word;
						if(n1.getNaturalLanguageBreaksKeepWithNext()==false)
							break;
						if(n.getNaturalLanguageBreaksKeepWithPrev()==false)
							break;
						if(n.getIsWhitespace())
							break;
						// Only consecutive sequence numbers count as one run of text, so the break
						// can still fall between separately numbered text pieces.
						if(n.sequence_number_ignoring_inline_markers!=(n1.sequence_number_ignoring_inline_markers+1))
							break;// need to be able to split inside a string of pcdata
						// For example, gap strengths of 0 and 100 become 4999 when a
						// natural-language pair is found, unless a stronger keep already applies.
						highest_strength_found_on_either_side_of_gap=Math.Max(highest_strength_found_on_either_side_of_gap,
							KEEP_SCORE_NATURAL_LANGUAGE);
						end_column=j;
						// This always stops after one step, so each natural-language run marks at
						// most the gaps i..j with j equal to i.
						break;
					}
				}// if a word can be split
				for(int j=start_column;j<=end_column;j++)
				{
					if(j<matrix.Length) matrix[j]=highest_strength_found_on_either_side_of_gap;
				}
				max=Math.Max(max,highest_strength_found_on_either_side_of_gap);
			}//process next inter-linenode gap
			return matrix;
		}

		/// <summary>
		/// Chooses the weakest gap on the last line and takes the nodes after it off that line so
		/// they move to the new line together with newWord. It returns null when no gap has a keep
		/// (max 0), and leaves the line untouched in that case.
		/// </summary>
		private GenericList getPendingWordsFromEndOfPreviousLine(FOLine last_line, InlineLevelNode newWord)
		{
			GenericList ret=null;
			int size=last_line.size();
			if(size>0)
			{
				int[] cost_m=getCostMatrix(last_line, newWord);
				int max=0;
				for(int i=0;i<cost_m.Length;i++)
				{
					max=Math.Max(max,cost_m[i]);
				}
				if(max==0) return ret;
				int lowest_gap_so_far=max;
				int gap_marker_index=0;
				// Using <= means that on a tie the latest gap wins, so as few words as possible
				// move to the next line.
				for(int i=0;i<cost_m.Length;i++)
				{
					if(cost_m[i]<=lowest_gap_so_far)
					{
						lowest_gap_so_far=cost_m[i];
						gap_marker_index=i;
					}
				}
				// at this point the position which is best  to split the line has been identified
				ret=new GenericList();
				for(int i=gap_marker_index+1;i<size;i++)
				{
					ret.push_back(last_line.getAt(i));
				}
				// Truncating after the removed nodes have been copied keeps them in their original
				// order in ret.
				last_line.truncate(gap_marker_index+1);
			}
			return ret;
		}

		/// <summary>
		/// Creates the next line of the block. When the previous line did not end at a block-level
		/// node, the kept-together trailing words are taken off it first and placed again on the
		/// new line.
		/// </summary>
		protected FOLine makeNewLine(RenderingContext rc,FOBlock block, AreaStack stack,InlineLevelNode newWord, int current_column_number_zerobased)
		{
			GenericList pending_words=null;


			if(block.getFormattedLinesAndBlocksCount() > 0)
			{
				// keep track of lines which have been pushed onto the page
				IFormattedLineOrBlock last_thing=block.getLastFormattedElement();
				if(last_thing is FOLine)
				{
					FOLine last_line=(FOLine)last_thing;
					if(!last_line.getTerminatedByBlockLevelNode())
					{
						pending_words=getPendingWordsFromEndOfPreviousLine(last_line, newWord);
						// The previous line's height is subtracted and added back around
						// spaceoutAndCheckOverflow, because that call can change
						// allocation_block_progression_dimension once words have been removed.
						block.cumulative_block_progression_dimension -= 
							last_line.allocation_block_progression_dimension;
						bool terminated=last_line.getTerminatedByLineFeed();
						last_line.spaceoutAndCheckOverflow(rc, terminated);
						block.cumulative_block_progression_dimension +=
							last_line.allocation_block_progression_dimension;
					}
				}
			}
			FOLine l=new FOLine(rc);
			l.setParent(block);
			l.z_index=block.z_index;

			int block_end_indent=block.get(PN_END_INDENT).getMps(block);
			l.setBlockLastLineEndIndent(block_end_indent);//Required for justification of last line of a block

			// This check comes before the line is added, so a count of zero means this is the
			// block's first line.
			if (block.getFormattedLinesAndBlocksCount() == 0)
			{
				// text-indent is used only at the start of a block
				int ti=block.get(PN_TEXT_INDENT).getMps(block);
				if(block.getHasBeenSplit() && !(block.getIsLeadingPart()))
				{
					ti=0;// only the leading part of a split block is indented
				}
				l.setTextIndent(ti);
			}

			l.allocation_offset_top_edge=block.cumulative_block_progression_dimension;
			l.content_offset_top_edge=0;
			l.start_encroachment=0;
			l.end_encroachment=0;
			l.allocation_offset_left_edge=0;
			// now, inspect the list of floats it's possible this
			// line could overlap:-
			if(rc.getFloatsUsed())//it's a bit unlikely to overlap if there are no floats :-)
			{
				// The new line has to be the top of the stack while overlap and horizontal offsets
				// are measured. It is popped again afterwards so the stack is left as it was
				// found.
				if(stack.peek() is FOLine)//stack should already contain the block object
				{
					stack.pop();
				}
				stack.push(l);//push the line so the concept of cumulative reference area offset works.
				ObjectWithAttributes refarea=stack.getReferenceArea();//should be the block area (which contains the floats)
				GenericList refareaFloatsDescendantFromThisRefArea=refarea.getFloatsDescendantFromThisRefArea();

				if(!GenericList.empty(refareaFloatsDescendantFromThisRefArea))
				{
					foreach(FOFloatBase fobj in refareaFloatsDescendantFromThisRefArea)
					{
						bool overlaps=l.getOverlapsVertically(stack,fobj);
						if(overlaps)
						{
							//the float encroaches on the vertical range of the line
							// does it have a 'right' placement
							bool right_side_float=
								fobj.getIsEffectivelyRight(rc);
							// does it have a 'left' placement?
							bool left_side_float=
								fobj.getIsEffectivelyLeft(rc);
							// if it has a 'left' placement, then we need to save 'start_encroachment'
							if(left_side_float)
							{
								//the line has to be indented to make space for the encroachment
								int float_end=fobj.getCumulativeOffsetFromReferenceAreaH(stack)+fobj.allocation_inline_progression_dimension;

								// For example, a left float ending at 72000 beside a line starting
								// at 0 gives a start encroachment of 72000. Only the widest left
								// encroachment is kept.
								int encroachment=float_end-l.getCumulativeOffsetFromReferenceAreaH(stack);
								if(encroachment>l.start_encroachment)
								{
									l.start_encroachment=encroachment;
									_left_side_float=fobj;
								}
							}else if(right_side_float)
							{
								// Right floats are measured by their width only; the widest one
								// decides end_encroachment, but _right_side_float records the last
								// overlapping float rather than the widest.
								l.end_encroachment=Math.Max(l.end_encroachment,fobj.allocation_inline_progression_dimension);
								_right_side_float=fobj;
							}

						}//if the float encroaches
						// there maybe multiple floats affecting the line, we only save the deepest
					}// forall floats constituent to the reference area
				}//if there are floats in the reference area
				stack.pop();
			}
	
			

			l.allocation_inline_progression_dimension=block.content_inline_progression_dimension;
			l.content_inline_progression_dimension=l.allocation_inline_progression_dimension;
			// Pending words are placed only after the line is made active, so the recursive
			// placeNormally calls put them on this line.
			if(block.getFormattedLinesAndBlocksCount() > 0)
			{
				block.setActiveLine(l);

				// place pending words onto new line
				if(!GenericList.empty(pending_words))
				{
					stack.push(l);
					InlineLevelNode prev=null;
					foreach(InlineLevelNode ile2 in pending_words)
					{
						Placer pp2=InlinePlacerFactory.make(ile2);
						if(pp2!=null)
						{
							Spacing sp=new Spacing(false);
							pp2.placeNormally(rc, stack,sp, prev,   ile2, current_column_number_zerobased);
						}
						prev=ile2;
					}
					if(stack.peek() is FOLine)//stack should already contain the block object
					{
						stack.pop();
					}
				}
			}
			return l;
		}
		/// <summary>
		/// Repeats the gap choice made by getPendingWordsFromEndOfPreviousLine but changes nothing.
		/// It is true only if at least one node after the chosen gap would move. Lines ended by a
		/// line feed or a block never give up words.
		/// </summary>
		private bool getWordsArePendingOnPreviousLine(RenderingContext rc, FOBlock block, AreaStack stack,InlineLevelNode newWord)
		{
			if(block==null)return false;
			if(block.getFormattedLinesAndBlocksCount() < 1)
				return false;
			IFormattedLineOrBlock last_thing=block.getLastFormattedElement();
			if(!(last_thing is FOLine))return false;
			{
				FOLine last_line=(FOLine)last_thing;
				if(last_line.getTerminatedByBlockLevelNode() || last_line.getTerminatedByLineFeed())return false;
			}
			// now,. it's not terminated by a block, so we need to consider if some words are pending on it..
			{
				FOLine last_line=(FOLine)last_thing;
				int last_line_size=last_line.size();
				if(last_line_size > 0)
				{
					int[] cost_m=getCostMatrix(last_line, newWord);
					int max=0;
					for(int i=0;i<cost_m.Length;i++)
					{
						max=Math.Max(max,cost_m[i]);
						// Once the maximum score is reached, no later gap can raise max, so the
						// scan stops early.
						if(max >= KEEP_SCORE_MAX) break;
					}
					if(max==0)return false;
					int lowest_gap_so_far=max;
					int gap_marker_index=0;
					for(int i=0;i<cost_m.Length;i++){
						if(cost_m[i]<=lowest_gap_so_far){
							lowest_gap_so_far=cost_m[i];
							gap_marker_index=i;
						}
					}
					/* at this point the position which is best to split the line has been identified */
					if((gap_marker_index+1) < last_line_size)
					{
						return true;// there are words which could move backwards
					}
				}
			}
			return false;// none of the inline within the line could be pushed to the next line, it's always going to be a new line.
		}
		protected virtual InlineLevelNode splitWord(RenderingContext rc, AreaStack stack, FOLine currentLine, InlineLevelNode abs,int room)
		{
			return null;
		}
		public static void updateFontSize(RenderingContext rc,InlineLevelNode node)
		{
			Property fontsize=node.get(PN_FONT_SIZE);
			float points=fontsize.getPts(node);
			int retain_current=-1;
			short handle=rc.getFontHandle(node, retain_current);
			node.setFontHandle(handle).setFontSize(points);
		}
		protected int getLineWidthAvailable(FOLine current_line)
		{
			return current_line.getWidthForWords();
		}
		protected InlineLevelNode placeOneWord(RenderingContext rc,AreaStack stack,FOBlock containerBlock,InlineLevelNode word, int current_column_number_zerobased)
		{
			InlineLevelNode next_word=placeOneWordImpl (rc,stack,containerBlock,word, current_column_number_zerobased);
			if(stack.peek() is FOLine)//stack should already contain the block object
			{
				stack.pop();
			}
			return next_word;
		}
		public override InlineLevelNode placeNormally(RenderingContext rc,AreaStack stack,Spacing spacing,BlockOrInlineLevelNode prevAreaForSpacing,BlockOrInlineLevelNode node, int current_column_number_zerobased)
		{
			FOBlock block=stack.getBlockNotWrapper();
			InlineLevelNode word=(InlineLevelNode)node;
			InlineLevelNode next_word_to_be_processed=placeOneWord(rc,stack,block,word, current_column_number_zerobased);
			return next_word_to_be_processed;														 
		}
		private int trySpaceCompression(RenderingContext rc, FOLine current_line, InlineLevelNode word, int proposed_width, int line_width_available)
		{
			// this implements space compression.
			if(rc.Settings.PermitSpaceCompression && !(word.getIsWhitespace()))
			{
				int space_width_that_can_be_squeezed_out=current_line.getSpaceWeCouldReduceLineBy(rc,word);
				int amount_to_squeeze_out=proposed_width-line_width_available;
				if(amount_to_squeeze_out<=space_width_that_can_be_squeezed_out)
				{
					current_line.reduce(amount_to_squeeze_out);
					proposed_width-=amount_to_squeeze_out;
				}
			}
			return proposed_width;
		}
		private int tryPeriodCompression(RenderingContext rc,FOLine current_line, InlineLevelNode word, int proposed_width, int line_width_available, eWrap noWrap)
		{
			// this implements effective space compression for periods at the end of sentences
			if(rc.Settings.PermitSpaceCompressionOfPeriods && (noWrap == eWrap.wrap) && word.getTryAndForceOntoLine())
			{
				int space_width_that_can_be_squeezed_out=current_line.getSpaceWeCouldReduceLineBy(rc,word);
				int amount_to_squeeze_out=proposed_width-line_width_available;
				if(amount_to_squeeze_out<=space_width_that_can_be_squeezed_out)
				{
					current_line.reduce(amount_to_squeeze_out);
					proposed_width-=amount_to_squeeze_out;
				}
			}
			return proposed_width;
		}
		
		/// <summary>
		/// Tries to place one word on the active line of the block. It returns null once the word
		/// has been placed, dropped or suppressed, and returns a continuation node only when a
		/// PCDATA word was split. The loop makes a new line and tries again when the word does not
		/// fit.
		/// </summary>
		private InlineLevelNode placeOneWordImpl(RenderingContext rc, AreaStack stack,FOBlock containing_block, InlineLevelNode word, int current_column_number_zerobased)
		{
			if(word==null)
				return null;
			FOBlock block=stack.getBlockNotWrapper();
			if(block==null)
				return null;
			// we've just created a new line in the previous iteration
			// do not want the new bullet to fit on this lie
			if(word is LineCreationTrigger)
			{
				FOLine l=block.getActiveLine();
				// A trigger arriving with no active line gets a fresh line at once. The trigger is
				// held there suppressed, so it adds no width until the line is placed.
				if(l==null) //complications, need to push a new line after the ::marker
				{
					l=makeNewLine(rc,block, stack,word,  current_column_number_zerobased);
					l.place_if_empty_list.push_back((LineCreationTrigger)word);// place this onto the line eventually
					word.suppressed=true;// but suppress it for the moment
					var p=l.getParent();
					if(p is FOBlock)
					{
						var fob2=(FOBlock)p;
						fob2.push_back_formatted_element(l);
					}
					block.setActiveLine(l);
					return null;
				}
				else
				{
					l.place_if_empty_list.push_back((LineCreationTrigger)word);// place this onto the line eventually
				}
				return null;// ie, zero width
			}
			int loop_counter=-1;
			FOLine current_line=null;
			int line_width_available=0;

			while(true)
			{
				loop_counter=loop_counter+1;
				ObjectWithAttributes stack_top=(ObjectWithAttributes)stack.peek();
				current_line=block.getActiveLine();
				if(current_line==null)
				{
					// Whitespace may be dropped instead of opening a line, but only when the
					// previous line has no words to hand over; otherwise those pending words still
					// need a new line.
					if(!(getWordsArePendingOnPreviousLine(rc,block,stack,word))
						&& 
						behaviour.getWhitespaceTreatmentPreventsCreationOfNewLine(block,word)) 
					{
						return null;// makes there a line break whitespace be ignored
					}
					current_line=makeNewLine(rc,block, stack,word, current_column_number_zerobased);
					if(stack.peek() is FOLine)//stack should already contain the block object
					{
						stack.pop();
					}
					stack.push(current_line);
					var p=current_line.getParent();
					if(p is FOBlock)
					{
						var fob2=(FOBlock)p;
						fob2.push_back_formatted_element(current_line);
					}
					block.setActiveLine(current_line);
				}
				else
				{
					// there is an active line
					// if the previous caused a new active line this line will eat up the whitespace,
					// and will not add the new line.
					if(current_line.getMakesNoMarks())
					{
						if(behaviour.getWhitespaceTreatmentPreventsCreationOfNewLine(containing_block,word))
						{
							return null;// makes there a line break whitespace be ignored
						}
					}
				}

				// one way or another, at this point we have a current_line of the block


				// check that the current_line is on the stack
				stack_top=(ObjectWithAttributes)stack.peek();
				// void  out the top of the stack if need be, by temporarily dumping ..
				if(stack_top is FOLine){if(!Object.ReferenceEquals(stack_top,current_line))
									{
										stack.pop();
										stack.push(current_line);
									}}
				else {stack.push(current_line);}
				// initialise the current_line onto the stack

			
				if(behaviour.getTerminatesLine())
				{//for example, line feeds force the line to be terminated at that point
					current_line.push_back_suppressing(containing_block, word);
					block.setActiveLine(null);
					return null;
				}else{
					activateLeadingEdges(rc,stack,containing_block,current_line,word);
					activateTrailingEdges(rc,stack,containing_block,current_line,word);
				}


				// Spacing is resolved against the last node already on the line, so this must run
				// before the word is pushed.
				InlineLevelNode prev =current_line.last();

				applySpaceStartAndEnd(word, prev);

				updateDynamicContent(rc,word);
				//18.11.1 text-transform
				applyTextTransform(stack,word);	// also affects ::markers
				// The font handle and size have to be set before calculateWidth, which measures
				// using them.
				updateFontSize(rc,word);
				// by the time we have exited this iteration of the loop, this line must not get other words


				if(word is PCDATA)
				{
					PCDATA localword=(PCDATA)word;
					localword.assign_font_to_each_letter(rc);

					localword.translateUnicodeCharsToAscii(rc);
					calculateWidth(rc,word);
				}
				else
				{
					calculateWidth(rc, word);
				}


				int first_word_raw_space=word.inline_raw_space_start;
				int edge_space=0;
				InlineLevelNode last_node=current_line.last();
				if(last_node!=null){edge_space=last_node.inline_raw_space_end;}
				int space_needed_in_current_line_if_we_add_word=current_line.getSumOfWords();
				space_needed_in_current_line_if_we_add_word+=current_line.getSumOfActiveEdges();
				space_needed_in_current_line_if_we_add_word+=word.getSumOfActiveEdges();

				if(first_word_raw_space!=0 ||(null!=last_node && edge_space!=0))
				{
					InlineSpaceResolver2 isr=rc.getInlineSpaceResolver2();
					SpaceSpecifier range=isr.resolve(last_node, word,
						(space_needed_in_current_line_if_we_add_word==0));
					word.space_before=range.getRange().getOptimum();
				}// end adjacent space?
				if(behaviour.getIsSuppressedByWhiteSpaceCollapse(current_line, word))
				{
					return null;
				}
				if(!current_line.empty() && behaviour.getSuppressSpacesIfWithinRightMarginOfPreceedingWord(current_line, word))
				{
					return null;
				}

				int amount_needed_on_line_to_place_word=space_needed_in_current_line_if_we_add_word+word.allocation_inline_progression_dimension+
					word.space_before;
				line_width_available=getLineWidthAvailable(current_line);
				if(amount_needed_on_line_to_place_word > line_width_available)
				{
					if(behaviour.getShouldTryShrinkingWidth()) {
						int amount_needed_on_line_to_place_word_with_shrinking=shrink(stack,space_needed_in_current_line_if_we_add_word,
							amount_needed_on_line_to_place_word,line_width_available,current_line,(FOLeader)word);
						amount_needed_on_line_to_place_word=amount_needed_on_line_to_place_word_with_shrinking;
					}
				}

				FOBlock blockCurrentLine=(FOBlock)current_line.getContainingBlockLevelNode();
				eWrap noWrap=getNoWrap(stack, blockCurrentLine);
				if(amount_needed_on_line_to_place_word > line_width_available)
				{
					amount_needed_on_line_to_place_word=trySpaceCompression(rc,current_line,word,amount_needed_on_line_to_place_word,line_width_available);
					amount_needed_on_line_to_place_word=tryPeriodCompression(rc,current_line,word,amount_needed_on_line_to_place_word,line_width_available,noWrap);
				}
			
				if(amount_needed_on_line_to_place_word > line_width_available)
				{
					// as per w3c spec
					// this bit implements the 'never overflow the line' part.
					int end_indent=blockCurrentLine.get(PN_END_INDENT).getMps(blockCurrentLine);
					// A negative end-indent gives the text room to run into the end margin. For
					// example, end_indent of -5000 lets a word needing 105000 fit a line of
					// 100000. The condition can only hold when end_indent is 0 or less.
					if(end_indent <= 0 && amount_needed_on_line_to_place_word <= (line_width_available-end_indent))
					{
						current_line.push_back_suppressing(containing_block,word);
						return null;
					}

				}

				if(amount_needed_on_line_to_place_word <= line_width_available)
				{
					// word fits on line, thus place it and return null
					current_line.push_back_suppressing(containing_block,word);
					return null;
				}

				// it's possible that some reference areas only start halfway down the page.
				// e.g. a float which encroaches the left of the current column.
				// we need to dynamically resize the line to match the available area


				if(behaviour.getPlacingAFloatAnchor())
				{
					// expand the line so that the float anchor can fit.
					// the float anchor is the word that contains the encroaching float
					if(current_line.start_encroachment > 0 || current_line.end_encroachment>0)
					{
						bool attempt_new_line=false;
						if(_left_side_float!=null)
						{
							// but wait, the float may not have been placed yet
							var a=_left_side_float.getAnchor();
							if(a!=null && (!a.getIsPlaced()))
							{
								current_line.content_inline_progression_dimension+=current_line.start_encroachment;
								current_line.allocation_inline_progression_dimension+=current_line.start_encroachment;
								line_width_available+=current_line.start_encroachment;
								current_line.start_encroachment=0;
								attempt_new_line=true;
							}
						}
						// try right sided float
						if(!attempt_new_line && _right_side_float!=null)
						{
							var a=_right_side_float.getAnchor();
							if(a!=null && (!a.getIsPlaced()))
							{
								current_line.content_inline_progression_dimension+=current_line.end_encroachment;
								current_line.allocation_inline_progression_dimension+=current_line.end_encroachment;
								line_width_available+=current_line.end_encroachment;
								current_line.end_encroachment=0;
							}
						}
					}
				}
				if(amount_needed_on_line_to_place_word <= line_width_available)
				{
					current_line.push_back_suppressing(containing_block,word);
					return null;
				}
				// When the block has no usable width, wrapping would never help, so the word is
				// placed and allowed to overflow.
				if(current_line.getParent().content_inline_progression_dimension <= 0)
				{
					current_line.push_back_suppressing(containing_block,word);
					return null;
				}

				if(noWrap == eWrap.no_wrap_visible)
				{
					current_line.push_back_suppressing(containing_block,word);
					return null;
				}
				else if(noWrap == eWrap.no_wrap_discard)
				{
					if(word is PCDATA)
					{
						// With discard overflow, text is clipped to the room left after the
						// existing words and the resolved space before it; words that are not
						// PCDATA are dropped.
						int amount_of_space_left_on_line=line_width_available - space_needed_in_current_line_if_we_add_word;
						amount_of_space_left_on_line-=word.space_before;
						((PCDATA)word).truncateToLength(amount_of_space_left_on_line);
						current_line.push_back_suppressing(containing_block,word);
					}
					return null;
				}
				else if(noWrap == eWrap.no_wrap_error)
				{
					Logger.getLogger().info("overflow=\"error-if-overflow\", failed to add word to line");
					return null;
				}
				//otherwise the word exceeds the available width, need to use new line
				if(loop_counter>2) // avoid infinite loops, consume this anyway
				{
					current_line.push_back_suppressing(containing_block,word);
					return null;
				}
				if(current_line.size()>0)
				{
					//exceeding available width, need to use new line
					//generally means that the last line has been spaced out
					//just means that the placement loops thru again...

					block.setActiveLine(null);
				}
				else
				{
					// check for a negative text-indent on the line
					if(line_width_available < 0)
					{
						// can force fit the line by resetting the
						// text-indent to zero..
						Logger.getLogger().warning("text-indent on line exceeds available space on line, changing to zero");
						// A text-indent wider than the line is reset to zero, and the loop tries
						// the word again on the same line.
						current_line.setTextIndent(0);
					}
					else
					{
						if(getWordCanBeSplit())
						{
							// Leaving the loop is the only path that reaches splitWord, so only
							// subclasses that allow splitting get a continuation.
							break;// complex line clipping logic
						}
						if(current_line.empty())
						{
							current_line.push_back_suppressing(containing_block,word);
							return null;
						}
						else
						{
							block.setActiveLine(null);
						}
					}
				}
			}// end while ::something didnt get placed on a new line..

			InlineLevelNode continuation=null;

			if(word is PCDATA)
			{
				continuation=splitWord(rc,stack,current_line,(InlineLevelNode)word,line_width_available);
				// If the split gives nothing usable on either side, the whole word is placed so
				// that no text is lost.
				if(continuation==null || continuation.getLetterCount()==0 || word.getLetterCount()==0)
				{
					current_line.push_back_suppressing(containing_block,word);
					return null;
				}
			}
			return continuation;

		}
		/// <summary>
		/// Decides whether each enclosing inline's start edge counts on this line. An inline
		/// already started on an earlier line of the same set is activated again only if it keeps
		/// its start border, or if its start border can be set to zero width.
		/// </summary>
		private void activateLeadingEdges(RenderingContext rc,AreaStack stack,FOBlock containerBlock,FOLine current_line,InlineLevelNode word)
		{
			GenericList leading_edges=word.getLeadingEdges();
			if(GenericList.empty(leading_edges))
				return;
			GenericList last_set_of_lines=containerBlock.getLastSetOfLines();
			foreach(Edge edge in leading_edges)
			{
				edge.activated=false;
				if(current_line!=null && current_line.getContainsActivatedLeadingInline(edge.inline))
				{
					continue;// the inline has already been started on this line
				}
				bool started_on_previous_line=false;
				foreach(FOLine line in last_set_of_lines)
				{
					if(!Object.ReferenceEquals(line,current_line) && line.getContainsActivatedLeadingInline(edge.inline))
					{
						started_on_previous_line=true;
						break;
					}
				}
				if(!started_on_previous_line)
				{
					edge.activated=true;
				}
				else if(edge.inline.getRetainStartBorderOnSplit())
				{
					edge.activated=true;
				}
				else if(edge.start_marker.getHasProperty(231) || edge.start_marker.getHasProperty(27) || edge.start_marker.getHasAnyBorders())
				{
					// the inline was split, so its start border is dropped on this line
					edge.start_marker.setBorder_SideWidth(border_side.left,0);
					edge.start_marker.setBorder(border_side.left,border_style.none,0,containerBlock.getRTL());
					edge.activated=true;
				}
				if(edge.activated)
				{
					edge.start_marker.recalculateWidth();
				}
			}
		}
		/// <summary>
		/// Trailing edges are always activated; applySpaceStartAndEnd later compares them with the
		/// previous word's trailing edges.
		/// </summary>
		private void activateTrailingEdges(RenderingContext rc,AreaStack stack,FOBlock containerBlock,FOLine current_line,InlineLevelNode word)
		{
			GenericList trailing_edges=word.getTrailingEdges();
			if(GenericList.empty(trailing_edges))
				return;
			containerBlock.getLastSetOfLines();
			foreach(Edge edge in trailing_edges)
			{
				edge.activated=true;
			}
		}

	}




	class ipd_info
{
	public int requested_ipd;
	public bool ipd_specified_by_user;
	public ipd_info(){}
}
}
