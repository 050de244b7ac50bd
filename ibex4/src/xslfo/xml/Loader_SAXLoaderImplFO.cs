/*
 * Turns XSL-FO parse events into the formatting-object tree. The constructor maps each supported
 * qualified element name to a Tag; startElement and endElement dispatch to that tag, and unknown
 * elements are logged and skipped. Tags push and pop objects on two stacks held here, one of
 * formatting objects and one of text destinations. characters cleans incoming text through
 * control-code, whitespace, linefeed and collapse steps, splits it, and appends linefeeds or new
 * inlines to the top text destination. While setInBasicLink has a link open with a known creator,
 * inlines made or appended here are stamped with the link's attributes and number.
 */
namespace xslfo.xml {
	using System;
	using System.Collections;
	using System.Text;
	using xslfo.interfaces;
	using xslfo.formattingobjects;
	using xslfo.collections;
	using xslfo.utils;
	using xslfo.xml.tags;
	using xslfo.xml.tags.ibex;
	using xslfo.properties;
	using xslfo.utils.helpers;
	using xslfo.logical;
	using xslfo.masters;
	using torbera.exceptions;
	using torbera.interfaces;
	using torbera.logging;


	internal class SAXLoaderImplFO : XMLLoader, IXMLDestination 
	{
		private const short DESTINATION_PLACEMENT_OFFSET_ID = 159;
		private const short EXTERNAL_DESTINATION_ID = 161;
		private const short INTERNAL_LINK_NUMBER_ID = 261;

		/// <summary>
		/// Filled on the first getAssembler call and reused afterwards.
		/// </summary>
		private  IAssembler _cachedAssembler;

		public  SAXLoaderFO _parentLoader;
		private  InternalFODocument  _document;
		/// <summary>
		/// Scratch buffer and list shared by every characters call and refilled by splitIntoStrings
		/// each time.
		/// </summary>
		private  StringBuilder _bufferForCleanControlCodes = new StringBuilder();
		private  GenericList   _listForCleanControlCodes   = new GenericList();
		/// <summary>
		/// Formatting objects in nesting order; enumeration runs from the most recently pushed to
		/// the oldest, which the getGoingBackUpStack searches rely on.
		/// </summary>
		private  Stack         _foStack = new Stack();
		/// <summary>
		/// Current link state, written by setInBasicLink and read whenever inlines are made or
		/// appended.
		/// </summary>
		private  HyperlinkData _linkdata = new HyperlinkData();
		/// <summary>
		/// Link counter; with the double increment in setInBasicLink, the first link number is 101.
		/// </summary>
		private  int           _basicLinkCount = 100;
		/// <summary>
		/// Open text destinations; characters and appendInlineToCurrentTextDestination use only the
		/// top one.
		/// </summary>
		private  Stack _textDestinationStack = new Stack();
				
		public SAXLoaderImplFO(InternalFODocument document, SAXLoaderFO parent)
		{
			_document = document;
			_parentLoader = parent;

			// Keys are exact prefixed names, so lookups match only these literal strings;
			// fo:inline-container is given the same handler class as fo:inline.
			_elements["fo:block"] = new BlockTag();
			_elements["fo:basic-link"] = new BasicLinkTag();
			_elements["fo:block-container"] = new BlockContainerTag();
			_elements["fo:begin-index-range"] = new BeginIndexRangeTag();
			_elements["fo:conditional-page-master-reference"] = new ConditionalPageMasterReferenceTag();
			_elements["fo:character"] = new CharacterTag();
			_elements["fo:color-profile"] = new ColorProfileTag();
			_elements["fo:external-graphic"] = new ExternalGraphicTag();
			_elements["fo:end-index-range"] = new EndIndexRangeTag();
			_elements["fo:declarations"] = new DeclarationsTag();
			_elements["fo:flow"] = new FlowTag();
			_elements["fo:footnote"] = new FootnoteTag();
			_elements["fo:footnote-body"] = new FootnoteBodyTag();
			_elements["fo:float"] = new FloatTag();
			_elements["fo:inline"] = new InlineTag();
			_elements["fo:inline-container"] = new InlineTag();
			_elements["fo:layout-master-set"] = new LayoutMasterSetTag();
			_elements["fo:leader"] = new LeaderTag();
			_elements["fo:list-block"] = new ListBlockTag();
			_elements["fo:list-item"] = new ListItemTag();
			_elements["fo:list-item-body"] = new ListItemBodyTag();
			_elements["fo:list-item-label"] = new ListItemLabelTag();
			_elements["fo:index-item"] = new IndexItemTag();
			_elements["fo:marker"] = new MarkerTag();
			_elements["fo:title"] = new TitleTag();
			_elements["fo:table-and-caption"] = new TableAndCaptionTag();
			_elements["fo:table-caption"] = new TableCaptionTag();
			_elements["fo:instream-foreign-object"] = new InstreamForeignObjectTag();
			_elements["fo:page-sequence"] = new PageSequenceTag();
			_elements["fo:page-sequence-master"] = new PageSequenceMasterTag();
			_elements["fo:page-number"] = new PageNumberTag();
			_elements["fo:page-number-citation"] = new PageNumberCitationTag();
			_elements["fo:page-index"] = new PageIndexTag();
			_elements["fo:root"] = new RootTag();
			_elements["fo:region-body"] = new RegionTagBody();
			_elements["fo:region-before"] = new RegionTagBefore();
			_elements["fo:region-after"] = new RegionTagAfter();
			_elements["fo:region-start"] = new RegionTagStart();
			_elements["fo:region-end"] = new RegionTagEnd();
			_elements["fo:repeatable-page-master-reference"] = new RepeatablePageMasterReferenceTag();
			_elements["fo:repeatable-page-master-alternatives"] = new RepeatablePageMasterAlternativesTag();
			_elements["fo:retrieve-marker"] = new RetrieveMarkerTag2();
			_elements["fo:retrieve-table-marker"] = new RetrieveTableMarkerTag();
			_elements["fo:single-page-master-reference"] = new SinglePageMasterReferenceTag();
			_elements["fo:simple-page-master"] = new SimplePageMasterTag();
			_elements["fo:static-content"] = new StaticContentTag2();
			_elements["fo:table"] = new TableTag();
			_elements["fo:table-body"] = new TableBodyTag();
			_elements["fo:table-header"] = new TableHeaderTag();
			_elements["fo:table-footer"] = new TableFooterTag();
			_elements["fo:table-column"] = new TableColumnTag();
			_elements["fo:table-cell"] = new TableCellTag();
			_elements["fo:table-row"] = new TableRowTag();
			_elements["fo:wrapper"] = new WrapperTag();
			
			// Elements under the ibex prefix are registered in the same map and dispatched the
			// same way.
			_elements["ibex:version"] = new IbexVersionTag();
			_elements["ibex:custom"] = new IbexCustomPropertyTag();
			_elements["ibex:security"] = new IbexSecurityTag();
			_elements["ibex:properties"] = new IbexPropertiesTag();
			_elements["ibex:bookmark"] = new IbexBookmarkTag();
			_elements["ibex:mask"] = new IbexMaskTag();
			_elements["ibex:document-base-url"] = new IbexDocumentBaseURLTag();
			_elements["ibex:pdfx"] = new IbexPDFXTag();
			_elements["ibex:custom-counter"] = new IbexCustomCounterTag();
			_elements["ibex:custom-counter-max"] = new IbexCustomCounterMaxTag();
		}
		
		/// <summary>
		/// Each call that starts a link raises the counter twice, so successive links get numbers two apart; for
		/// example, starting from 100 the first link gets 101 and the next gets 103.
		/// </summary>
		public void setInBasicLink(bool b,FOBasicLink linkElement)
		{
			_linkdata.inLink    = b;
			_linkdata.creator   = linkElement;
			// Ending a link clears inLink and overwrites creator, but number keeps its last value.
			if (!b) return;
			_basicLinkCount++;
			_linkdata.number    = _basicLinkCount++;
		}

		public void endDocument()
		{
			_document.terminate();
		}

		public InternalFODocument getDocument()
		{
			return _document;
		}
		
		/*	ITextDestinationMediator methods */
		
		public bool textDestinationExists()
		{
			return _textDestinationStack.Count > 0;
		}
		
		public void appendInlineToCurrentTextDestination(FOInline inline)
		{
			// A null inline is ignored.
			if (inline == null) return;
			
			// Without an open text destination, the inline is dropped after a warning that gives
			// its location.
			if (_textDestinationStack.Count == 0)
			{
				Logger.getLogger().warning("found an inline element at " + inline.getXMLLocation() +
					" which is not contained within a block-level element");
					return;
			}
			ITextDestination textDestination = (ITextDestination) _textDestinationStack.Peek();
			
			// Link attributes are copied only when a link is open and its creator is known; the
			// link number is written as a string formatted with ByteHelper.NZFormat.
			if (_linkdata.inLink && _linkdata.creator != null)
			{
					inline.setInsideBasicLink(true);
					if (_linkdata.creator.hasProperty(DESTINATION_PLACEMENT_OFFSET_ID))
					{
						inline.setAttribute(DESTINATION_PLACEMENT_OFFSET_ID,
							_linkdata.creator.get(DESTINATION_PLACEMENT_OFFSET_ID).getString(_linkdata.creator));
					}
					if (_linkdata.creator.hasProperty(EXTERNAL_DESTINATION_ID))
					{
						inline.setAttribute(EXTERNAL_DESTINATION_ID,
							_linkdata.creator.get(EXTERNAL_DESTINATION_ID).getString(_linkdata.creator));
					}
					
					inline.setAttribute(INTERNAL_LINK_NUMBER_ID,
						System.Convert.ToString(_linkdata.number,ByteHelper.NZFormat));
			}
			
			textDestination.append(inline);
		}
		
		public void startElement(XMLContext context,String localname,GenericMap attrs) 
		{
			// The lookup key is the name exactly as received, prefix included.
			Tag tag =(Tag) _elements[localname];
			if (tag != null) 
			{
				tag.start(context,attrs);
			}
			else
			{
				Logger.getLogger().warning(context.getXMLLocation() + 
					" element '" + localname + "' is not a supported XSL-FO element and will be skipped");
				context.skip();
			}
		}

		public void endElement(XMLContext context,String localname)
		{
			// An unknown name finds no tag and is ignored here; startElement has already warned
			// about it.
			Tag tag = (Tag) _elements[localname];
			if (tag != null)
			{
				tag.end(context);
			}
		}

		private void setSecurityAttributes(GenericMap attrs) 
		{
			if (_document != null) 
			{
				_document.setSecurityAttributes(attrs);
			}
		}
		
		/*ITextDestinationStack*/
		
		public void pushTextDestination(ITextDestination p)
		{
			_textDestinationStack.Push(p);
		}
		
		public void popTextDestination()
		{
			// Stack.Pop throws on an empty stack, so each pop must follow a matching push.
			_textDestinationStack.Pop();
		}

		
		public ITextDestination peekTextDestination()
		{
			// Returns null rather than throwing when no destination is open.
			return _textDestinationStack.Count < 1 ? null : (ITextDestination) _textDestinationStack.Peek();
		}

		public void characters(XMLContext context,String str) 
		{
			// Nothing happens for null or empty text, for text outside any text destination, or
			// for text inside an object that must stay empty or cannot take character data.
			if (str == null || str.Length < 1) 
			{
				return;
			}
			
			if (_textDestinationStack.Count == 0)
			{
				return;
			}
			
			ObjectWithAttributes stackTop = context.peek();
			if (stackTop is AnObjectWhichShouldBeEmpty) 
			{
				return;
			}
										
			if (stackTop.canContainCharacterData() == false)
			{
				return;
			}
			
			// applies whitespace treatment, linefeed treatment and whitespace collapse as required

			ITextDestination textDestination = (ITextDestination) _textDestinationStack.Peek();
			
			// The steps below alternate between chars and buffer: each reads the array the
			// previous step wrote and returns the new length, so the cleaned text ends up in
			// chars. A length of zero after any step means nothing is left and the method returns.
			char[] chars = str.ToCharArray();
			char[] buffer = new char[chars.Length];
			
			int usedLength = ControlCodeUtils.removeControlCodes(chars,chars.Length,buffer);
			if (usedLength == 0) 
			{
				return;
			}

			usedLength = ControlCodeUtils.applyWhitespaceTreatment(buffer,usedLength,chars,textDestination.getWhitespaceTreatment());
			if (usedLength == 0) 
			{
				return;
			}
			
			usedLength = ControlCodeUtils.applyLinefeedTreatment(chars,usedLength,buffer,textDestination.getLinefeedTreatment());
			if (usedLength == 0) 
			{
				return;
			}

			// called here so it is called only once
			bool whitespaceCollapseEnabled = textDestination.getWhitespaceCollapse();
			// The collapse flag is kept in a local because the loop below needs it again.
			usedLength = ControlCodeUtils.applyWhitespaceCollapse(buffer,usedLength,chars,whitespaceCollapseEnabled);
			if (usedLength == 0) 
			{
				return;
			}

			// The pieces to emit are written into the shared list through the shared builder, then
			// read by the loop below.
			ControlCodeUtils.splitIntoStrings(this._bufferForCleanControlCodes,chars,usedLength,this._listForCleanControlCodes);
			
			// top comes from this loader's own formatting-object stack, not from the context's
			// stack checked above; it is null when that stack is empty.
			ObjectWithAttributes top = peek();
	
			foreach(String result in this._listForCleanControlCodes)
			{
				// A piece consisting of exactly one linefeed or Unicode line break becomes a line
				// break on the destination instead of text.
				if (result.Length == 1 && result[0] == ControlCodes.LINEFEED) 
				{
					textDestination.addLineFeed(top,ControlCodes.LINEFEED);
				} 
				else if (result.Length == 1 && result[0] == ControlCodes.UNICODE_LINE_BREAK)
				{
					textDestination.addLineFeed(top,ControlCodes.UNICODE_LINE_BREAK);
				}
				else if (result.Length > 0) 
				{
					// when whitespace collapse is enabled, a part made only of spaces
					// is skipped while the destination holds no text yet
					bool skip = false;
					if (whitespaceCollapseEnabled)
					{
						bool isEmpty  = textDestination.isEmpty();
						// A composite block that already has an unformatted line counts as holding
						// text, so its leading spaces are kept.
						if (isEmpty && textDestination is FOCompositeBlock)
						{
							FOCompositeBlock fcb = (FOCompositeBlock) textDestination;
							if (fcb.hasAtLastOneUnformattedLine()) isEmpty = false;
						}
						if (isEmpty && StringHelper.isAllSpaces(result)) 
						{
							skip = true;
						}
					}
					
					if (skip) continue;
					
					
					// Default inline; it is replaced below when the formatting-object stack top is
					// a footnote anchor.
					FOInline inline = new FOInline(context.rc,result);
					if (this._foStack.Count > 0)
					{
						Object ob = this._foStack.Peek();
						if (ob is FOInlineFootnoteAnchor)
						{
							FOInlineFootnoteAnchor f = (FOInlineFootnoteAnchor) ob;
							// The anchor is marked as having content, and the new inline takes the
							// anchor's footnote number and attributes.
							f.setHasContent(true);
							inline = new FOInlineFootnoteAnchor(context.rc,result,f.getFootnoteNumber());
							inline.internalAppendAttributes(f);
						}
						// This check runs independently of the anchor check, so an object that
						// passes both has attributes appended by each.
						if (ob is FOInline)
						{
							inline.internalAppendAttributes((FOInline) ob);
						}
					}
					
					// Same link stamping as in appendInlineToCurrentTextDestination, applied to
					// each text piece.
					if (this._linkdata.inLink && this._linkdata.creator != null)
					{
						inline.setInsideBasicLink(true);
						if (this._linkdata.creator.hasProperty(DESTINATION_PLACEMENT_OFFSET_ID))
						{
							inline.setAttribute(DESTINATION_PLACEMENT_OFFSET_ID,
								this._linkdata.creator.get(DESTINATION_PLACEMENT_OFFSET_ID).getString(this._linkdata.creator));
						}
						if (this._linkdata.creator.hasProperty(EXTERNAL_DESTINATION_ID))
						{
							inline.setAttribute(EXTERNAL_DESTINATION_ID,
								this._linkdata.creator.get(EXTERNAL_DESTINATION_ID).getString(this._linkdata.creator));
						}
					
						inline.setAttribute(INTERNAL_LINK_NUMBER_ID,
							System.Convert.ToString(this._linkdata.number,ByteHelper.NZFormat));
					}

					textDestination.addText(inline,top);
				}
			}
		}

		/*End of ITextDestinationStack methods */

		public void addPageMaster(xslfo.masters.SimplePageMaster m)
		{
			_document.addPageMaster(m);
		}

		public void addPageMaster(xslfo.masters.PageSequenceMaster m)
		{
			_document.addPageMaster(m);
		}

		public Property getAttributeGoingBackUpStack(short id)
		{

			// Stack enumeration starts at the top, so the nearest enclosing object with the
			// property wins; null when none has it.
			foreach (ObjectWithAttributes el in getStackForIteration())
			{
				if (el.hasProperty(id)) return el.internalGet(id);
			}
			return null;
		}

		public Stack getStackForIteration()
		{
			return _foStack;
		}

		public ObjectWithAttributes getGoingBackUpStack(Type requiredType)
		{
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				// Exact type match: an instance of a subclass of requiredType does not match.
				if (o.GetType().Equals(requiredType)) 
				{
					return o;
				}
			}
			return null;
		}

		public ObjectWithAttributes getGoingBackUpStack(Type[] requiredTypes)
		{
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				Type candidate = o.GetType();
				for (int atype=0;atype<requiredTypes.Length;atype++)
				{
					if (candidate.Equals(requiredTypes[atype])) 
					{
						return o;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// At each level the required types are checked before the fail types, and a fail type
		/// stops the search. Example: with P above Q above R, required R and fail Q give null,
		/// while required Q and fail Q give the Q object.
		/// </summary>
		public ObjectWithAttributes getGoingBackUpStack(Type[] requiredTypes,Type[] failTypes)
		{
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				Type candidate = o.GetType();
				for (int atype=0;atype<requiredTypes.Length;atype++)
				{
					if (candidate.Equals(requiredTypes[atype])) 
					{
						return o;
					}
				}
				for (int atype=0;atype<failTypes.Length;atype++)
				{
					if (candidate.Equals(failTypes[atype])) 
					{
						return null; 
					}
				}
			}
			return null;
		}

		public int getFoStackDepth()
		{
			// A null stack reports a depth of zero.
			if (_foStack == null) 
			{
				return 0;
			}
			return _foStack.Count;
		}

		public void dumpStack()
		{
			foreach (Object o in _foStack) 
			{
			}
		}
		
		public ObjectWithAttributes  pop()
		{
			// Returns null instead of throwing when the stack is empty.
			if (_foStack.Count > 0)
			{
				ObjectWithAttributes top = (ObjectWithAttributes) _foStack.Pop();
				return top;
			}
			return null;
		}

		public void  push(ObjectWithAttributes obj)
		{
			_foStack.Push(obj);
		}

		public ObjectWithAttributes peek()
		{
			return _foStack.Count < 1 ? null : (ObjectWithAttributes) _foStack.Peek();
		}

		
		public bool getInLayoutMasterSet()
		{
			// True only when the immediate top is a LayoutMasterSet, not when one lies deeper in
			// the stack.
			return _foStack.Count > 0 && _foStack.Peek() is LayoutMasterSet;
		}

		public IAssembler getAssembler()
		{
			// The assembler is fetched from the document's rendering context once; later calls
			// return the cached one even if the context changes.
			if (_cachedAssembler == null)
			{
				_cachedAssembler = getDocument().getRC().getAssembler();
			}
			return _cachedAssembler;
		}

		public void setCurrentPageSequenceInAssember(xslfo.logical.PageSequence n)
		{
			getAssembler().setCurrentPageSequence(n);
		}

		public AbstractPageMaster getCurrentPageMaster()
		{
			// Finds the nearest PageSequence by exact type and throws TORBERAException when none
			// is on the stack.
			PageSequence ps = (PageSequence) getGoingBackUpStack(typeof(PageSequence));
			if (ps == null) 
			{
				throw new TORBERAException("cannot find PageSequenceElement on stack");
			}
			return ps.getPageMaster();
		}
	}

	/// <summary>
	/// Mutable link state shared within the loader; inLink and creator must both be set for inlines
	/// to be stamped.
	/// </summary>
	internal class HyperlinkData
	{
		public FOBasicLink creator;
		// internal link number
		public int number;
		public bool inLink;
	}
}
