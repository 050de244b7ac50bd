/*
 * Pulls parse events for one flow from an intermediate-format iterator and hands them to an
 * ElementHandler, which builds formatting objects on the stacks of an XMLContext this reader owns.
 * initialise consumes the opening flow element and pushes the flow. advance then reads in batches
 * until a requested count is met. On a new page, updateStackForNewPage swaps the page and region
 * entries at the base of the stacks and keeps the open elements above them. The other two advance
 * overloads replay a separate iterator to its end through the same handler, and close releases the
 * iterator.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.creation;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.xml;
using System;


namespace ibex4.reading.ps
{
	class FlowReader
	{
		const int MIN_ROWS_TO_FORMAT = 20;
		
		protected RenderingContext _rc;
		protected XMLContext _context = new XMLContext();
		protected IFIterator _itr;

		/// <summary>
		/// Counts start elements seen by the batched advance only; it grows across calls until
		/// resetElementsStartsReadCount sets it back to zero.
		/// </summary>
		int _element_starts_read = 0;
		
		private ElementHandler _elementHandler;
		
		public FlowReader (RenderingContext renderingContext, IntermediateFormatHeader header)
		{
			_rc = renderingContext;
			
			_context.assembler = renderingContext.getAssembler();
			_context.document = (FODocument_Implementation) renderingContext.getDocument();
			
			// The virtual createIterator is called after _rc is set because the base version asks
			// _rc for the intermediate format; an override runs before its own class's constructor
			// body.
			_itr = createIterator (header);
			// Handlers reach the iterator through the context, for example to skip the rest of an
			// element.
			_context.current_itr = _itr;
			
			_elementHandler = new ElementHandler ((FODocument_Implementation) _rc.getDocument());
		}

		
		/// <summary>
		/// Leaves _rc, _itr and _elementHandler unset; initialise then returns null and the batched
		/// advance returns 0, as both check _itr first.
		/// </summary>
		public FlowReader (RenderingContext renderingContext)
		{}
		


		private static int __id = 1;
		
		private int id = __id++;

		public void close()
		{
			if (_itr != null) {
				_itr.close();
			}
		}
		
		
		public virtual IFIterator createIterator (IntermediateFormatHeader header)
		{
			return _rc.getIntermediateFormat().getFlowIterator (header);
		}

	

		
		
		/* The stack is controlled by the calling class, by calling this 
		 * after it is setup.
		 */
		public void initialiseStacks (ObjectWithAttributes[] stackbase)
		{
			if (stackbase != null) {
				// Pushes in array order, so the last entry of stackbase ends on top.
				for (int j = 0; j < stackbase.Length; j++) {
					_context.push (stackbase[j]);
				}
			}
		}

		
		/// <summary>
		/// Popping fills each list top first, so walking it backwards pushes the kept elements back
		/// in their old order, skipping LogicalPage and FORegion entries. With a main stack of
		/// page, region, flow, block and a new base of page2, region2, the result is page2,
		/// region2, flow, block.
		/// </summary>
		public void updateStackForNewPage (ObjectWithAttributes[] stackbase)
		{
			GenericList wrapper_and_future = new GenericList();
			GenericList normal_and_future = new GenericList();
			
			while (_context.getMainStackSize() > 0) {
				normal_and_future.push_back (_context.popMainStackOnly());
			}
			while (_context.getWrapperStackSize() > 0) {
				wrapper_and_future.push_back (_context.popWrapperStackOnly());
			}

			initialiseStacks (stackbase);
			
			for(int i = normal_and_future.size()-1; i >= 0; --i)
			{
				Object obj = normal_and_future.getAt(i);
				if ((! (obj is LogicalPage)) && (! (obj is FORegion)))  {
					
					
					
					// update parents for unclosed elements
					if (obj is AbstractFlowOrStaticContent) {
						AbstractFlowOrStaticContent fo = (AbstractFlowOrStaticContent) obj;
						// The parent is set before the push, so the lookup sees only the new base
						// and the elements already restored below it.
						fo.setParent(_context.getContainingRegion());
					}
					
					_context.pushMainStackOnly((ObjectWithAttributes)obj);
				}
			}
			
			
			for(int i = wrapper_and_future.size()-1; i >= 0; --i)
			{
				Object obj = wrapper_and_future.getAt(i);
				if ((! (obj is LogicalPage)) && (! (obj is FORegion)))
				{
					_context.pushWrapperStackOnly((ObjectWithAttributes)obj);
				}
			}
			
		}

		
		
	    public virtual bool getHaveReadEnough(int countRequested, int countRead)
		{
			return countRead >= countRequested;
		}

		
		
	    /// <summary>
	    /// Stops once countRead reaches countRequested; context is ignored here and passed so that
	    /// an override can weigh the reader state too.
	    /// </summary>
	    public virtual bool getHaveReadEnoughAndCanStop(int countRequested, int countRead, XMLContext context)
		{
			if (countRead < countRequested)  {
				return false;
			}
													
			return true;
		}
	    

		public virtual AbstractFlowOrStaticContent initialise(AbstractFlowOrStaticContent currentFlow)
		{
			// Reads exactly one event; a missing iterator, end of input or an event not named flow
			// returns null, and that event is consumed either way.
			if (_itr == null || !_itr.read() || !"flow".Equals (_itr.getName()))
				return null;
			
			GenericMap attributes = _itr.getAttributes();
			this._rc.getCurrentPageSequence().incrementFlowElementCount();
			string flow_name = attributes.getString ("flow-name");
			if (StringHelper.empty (flow_name)) {
				throw new IbexException ("flow has no flow-name attribute ");
			}
					   
			// A flow passed in is pushed again without these attributes being applied to it or
			// checked, but the flow-name check and count increment above still run on every call.
			if (currentFlow == null) {
						
				currentFlow = new FOFlow (_rc);
				currentFlow.setProperties_ZOrder_Parent (attributes, _context, true);
						
				// check attributes are acceptable
				for (short n = 0; n < 341; n++) {
					// Each property id below 341, except 177, that is set on the flow and not
					// inherited is only reported at info level, and the flow is still accepted.
					if (n != 177 && !Ids.inherited[n] && currentFlow.getHasProperty (n)) {
						Logger.getLogger().info ("property " + Ids.names[n] + " is not applicable to a fo:flow");
					}
				}
						
				_rc.getCurrentPageSequence().setAnyFlowsOutput (true);
			}
			_context.push (currentFlow);
			
			return currentFlow;
		}
	    
		
		/* This is public - so it can be called from FlowExtension and other
		 * outside classes which interface with different ways of storing
		 * page history */
		public virtual int advance (RenderingContext rc, int desiredElements)
	    {
		    int count = 0;

   		    XMLEvent xml_event = new XMLEvent();
		    xml_event.context = _context;
		    _context.flow_reader = this;

		    // The stop test comes before read, so once the budget is met no further event is
		    // consumed and the next call resumes at it. A start element counts 1, and a text run
		    // counts its character total only when that exceeds 1. With 20 requested, 19 starts
		    // and then a 30-character run give 49, so the result can exceed the request.
		    while (_itr != null && !getHaveReadEnoughAndCanStop(desiredElements, count, _context) && _itr.read())
		    {
			    switch (_itr.getType())
			    {
			    case node_type.start_element:
					_element_starts_read++;					
				    _context.xml_depth++;
				    _context.setLocalName (_itr.getName());
					count ++;
				    rc.incrementElementCount();
				    _elementHandler.startElement (rc, _itr.getNamespaceURI(), _context, _itr.getAttributes());
				    
				    break;
				    
			    case node_type.characters	: 
				    int chars_read = characters(rc, _context, _itr.getCharacters());
				    if (chars_read > 1)  {
					    count += chars_read;
					}
				    break;
				    
			    case node_type.end_element:
				    _context.xml_depth--;
				    _context.setLocalName (_itr.getName());
				    _elementHandler.endElement (rc, _context, null);
				    break;
			    }
		    }
		    
		    return count;
	    }
	    
	    
	    /// <summary>
	    /// Text goes through CharacterProcessor when the stack top accepts it, or, for an
	    /// ITextGoesInParentBlock top, when the destination found above it does. Otherwise the text
	    /// is dropped and 0 is returned.
	    /// </summary>
	    private int characters(RenderingContext rc, XMLContext context, string text)
	    {

		    Object peeked = context.peek();
		    int chars_read = 0;
		    
		    if (peeked is FormattingObject)
		    {
			    FormattingObject fo = (FormattingObject) peeked;
			    if (fo.getAllowsText())
			    {
				    chars_read = CharacterProcessor.characters (rc, context, text);
			    }
			    else
			    {
				    // framework for 6.7.24
				    if (peeked is ITextGoesInParentBlock)
				    {
					    fo = (FormattingObject) context.getTextDestinationAbove (fo);
					    if (fo != null && fo.getAllowsText())
						    chars_read = CharacterProcessor.characters (rc, context, text);
				    }
			    }
		    }

		    return chars_read;
	    }
	    
	    
	    public void advance (RenderingContext rc, XMLContext use_this_context, IFIterator secondary_iterator, bool skip_opening_element)
	    {
		    if (secondary_iterator == null)
			    return;
		    
		    // Reads to the end with no count limit; the context points at the secondary iterator
		    // meanwhile so handlers see it, and the original is put back afterwards.
		    IFIterator original_itr = use_this_context.current_itr;
		    use_this_context.current_itr = secondary_iterator;

		    while (secondary_iterator.read())
		    {
			    switch (secondary_iterator.getType())
			    {
			    case node_type.start_element:
				    
				    use_this_context.xml_depth++;
				    use_this_context.setLocalName (secondary_iterator.getName());
				    rc.incrementElementCount();
				    // The skipped first start element still changes depth and local name, and its
				    // matching end element still reaches endElement.
				    if (skip_opening_element)
				    {
					    // some handlers recursively call this under the hood, in this case, we need to skip the first call
					    // as this has already been done by the handler
					    skip_opening_element = false;
				    }
				    else{
					    _elementHandler.startElement (rc, secondary_iterator.getNamespaceURI(), use_this_context,  secondary_iterator.getAttributes());
				    }
				    break;
				    
			    case node_type.characters	:
				    characters(rc, use_this_context, secondary_iterator.getCharacters());
				    break;
				    
			    case node_type.end_element:
				    
				    use_this_context.xml_depth--;
				    use_this_context.setLocalName (secondary_iterator.getName());
				    _elementHandler.endElement (rc, use_this_context, null);
				    break;
			    }
		    }
		    use_this_context.current_itr = original_itr;
	    }

		
		/// <summary>
		/// Replays into a fresh context seeded in the order getImplStackCopy returns. Only
		/// flow_reader is shared with this reader's context, and unlike the other overload it adds
		/// no element count to rc.
		/// </summary>
		public void advanceWithNewContext(RenderingContext rc, IFIterator secondary_iterator, bool skip_opening_element, AreaStack stack)
		{
		    if (secondary_iterator == null)
			    return;
		    
			XMLContext context = new XMLContext();
		    context.current_itr = secondary_iterator;
			context.flow_reader = this._context.flow_reader;
		    
		    if (stack != null) {		    
		    foreach (ObjectWithAttributes x in stack.getImplStackCopy())
				{
					context.push (x);
				}
		    }

		    while (secondary_iterator.read())
		    {
			    switch (secondary_iterator.getType())
			    {
			    case node_type.start_element:
				    
				    context.xml_depth++;
				    context.setLocalName (secondary_iterator.getName());

				    if (skip_opening_element)
				    {
					    // some handlers recursively call this under the hood, in this case, we need to skip the first call
					    // as this has already been done by the handler
					    skip_opening_element = false;
				    }
				    else	{
					    _elementHandler.startElement (rc, secondary_iterator.getNamespaceURI(), context,  secondary_iterator.getAttributes());
				    }
				    break;
				    
			    case node_type.characters	:
				    characters(rc, context, secondary_iterator.getCharacters());
				    break;
				    
			    case node_type.end_element:
				    context.setLocalName (secondary_iterator.getName());
				    _elementHandler.endElement (rc, context, null);
				    break;
			    }
		    }
		}
		
		public int getElementStartsRead()
		{
			return _element_starts_read;
		}


		public void resetElementsStartsReadCount()
		{
			_element_starts_read = 0;
		}
		

	}
}
