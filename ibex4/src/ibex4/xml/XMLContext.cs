/*
 * Tracks how formatting objects nest while an FO document is read, using three stacks: a main
 * stack, a stack that also holds wrapper objects, and a stack of prevailing FOInline wrappers.
 * push and pop move the main and wrapper stacks together. The single-stack and wrapper methods
 * touch one stack, so the two can diverge while wrappers are open. The getContaining lookups walk
 * a reversed copy of the main stack and return the first object of the wanted type. The class also
 * holds the current iterator for location text and a parser context with the fo prefix bound.
 */
using System;

using System.Xml;
using System.Xml.Schema;
using System.Text;

using ibex4.collections;
using ibex4.intermediateformat;
using ibex4.reading;
using ibex4.renderer;
using ibex4.logging;
using ibex4.properties;
using ibex4.reading.ps;
using ibex4.interfaces;
using ibex4.destinations;

using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects.inline;
using ibex4.regions;

namespace ibex4.xml
{
	class XMLContext
    {
        private NameTable _nt = new NameTable();
		private AreaStack _main_stack = new AreaStack();
		/// <summary>
		/// Gets every push plus the wrapper-only pushes, so it can be deeper than the main stack.
		/// </summary>
		private AreaStack _stack_with_wrappers = new AreaStack();
		/// <summary>
		/// Holds only the FOInline objects pushed through pushWrapper.
		/// </summary>
		private AreaStack _prevailing_inlines = new AreaStack();
		private String _local_name;
		public FlowReader flow_reader;
		public IFIterator current_itr;
		public int xml_depth = 0;

        private XmlParserContext _xmlParserContext = null;
		public Assembler assembler;
		public FODocument_Implementation document;
        /// <summary>
        /// Binds the fo prefix to the XSL-FO namespace in a parser context built over this
        /// instance's name table.
        /// </summary>
        public XMLContext()
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(_nt);
            nsmgr.AddNamespace("fo", "http://www.w3.org/1999/XSL/Format");
            _xmlParserContext = new XmlParserContext(_nt, nsmgr, null, XmlSpace.None);
        }

		public XMLContext(int depth)
		{
		}

		/// <summary>
		/// An empty main stack gives null rather than reaching the stack's own peek.
		/// </summary>
		public ObjectWithAttributes peek()
		{
			if (_main_stack.size() == 0)
				return null;
			else
				return _main_stack.peek();
		}

		public int getMainStackSize()
        {
			return _main_stack.size();
        }

		public int getWrapperStackSize()
        {
			return _stack_with_wrappers.size();
        }

		/// <summary>
		/// Pair this with pop, which removes one entry from both stacks.
		/// </summary>
		public void push(ObjectWithAttributes e)
        {
			_main_stack.push(e);
			_stack_with_wrappers.push(e);
        }

		public void pushMainStackOnly(ObjectWithAttributes e)
		{
			_main_stack.push(e);
		}

		/// <summary>
		/// Puts an inline back on both stacks, then pushes the wrappers onto the wrapper stack
		/// alone in reversed list order. For wrappers [A, B], B goes on first and A ends on top; an
		/// empty list pushes none.
		/// </summary>
		public void restoreInlineAndWrappers(ObjectWithAttributes inline, GenericList wrappers)
        {
			_main_stack.push(inline);
			_stack_with_wrappers.push(inline);
			if (!GenericList.empty(wrappers))
			{
				foreach (ObjectWithAttributes e in wrappers.reversed())
				{
					_stack_with_wrappers.push(e);
				}
			}
        }

		/// <summary>
		/// An FOInline wrapper is also recorded as prevailing so popWrapper can release both
		/// entries together.
		/// </summary>
		public void pushWrapper(ObjectWithAttributes e)
		{
			_stack_with_wrappers.push(e);
			if (e is FOInline)
			{
				_prevailing_inlines.push(e);
			}
		}

		public void pushWrapperStackOnly(ObjectWithAttributes e)
		{
			_stack_with_wrappers.push(e);
		}

		/// <summary>
		/// Returns the released prevailing inline only when the removed wrapper was an FOInline;
		/// any other wrapper is still removed, but null comes back.
		/// </summary>
		public ObjectWithAttributes popWrapper()
		{
			ObjectWithAttributes old_top = _stack_with_wrappers.pop();
			if (old_top is FOInline)
			{
				return _prevailing_inlines.pop();
			}
			return null;
		}

		public ObjectWithAttributes peekWrapper()
		{
			ObjectWithAttributes e = _stack_with_wrappers.peek();
			return e;
		}

		public AreaStack getPrevailingInlines()
		{
			return _prevailing_inlines;
		}

		/// <summary>
		/// Unlike peekWrapper, this checks for an empty wrapper stack and returns null.
		/// </summary>
		public ObjectWithAttributes peekWrapperStack()
		{
			if (_stack_with_wrappers.size() == 0)
				return null;
			else
				return _stack_with_wrappers.peek();
		}

		/// <summary>
		/// The wrapper stack's top is dropped without a check, so both stacks stay aligned only if
		/// nothing was pushed onto one of them alone since.
		/// </summary>
		public ObjectWithAttributes pop()
		{
			ObjectWithAttributes old_top = _main_stack.pop();
			_stack_with_wrappers.pop();
			return old_top;
		}

		/// <summary>
		/// Only the top of the main stack is tested; a text destination lower down is not returned.
		/// </summary>
		public ITextDestination peekTextDestination()
		{
			if (_main_stack.size() == 0)
				return null;

			object o = _main_stack.peek();
			if (o is ITextDestination)
				return (ITextDestination)o;

			return null;
		}

		public ITextDestination getTextDestinationAbove(ObjectWithAttributes target)
		{
			return _main_stack.getTextDestinationAbove(target);
		}

		public ITextDestination getTextDestination()
		{
			return _main_stack.getTextDestination();
		}

		public string getXMLLocation()
		{
			StringBuilder sb = new StringBuilder();
			if (current_itr != null)
			{
				sb.Append("line ").Append(current_itr.getLineNumber()).Append(" pos ").Append(current_itr.getLinePosition());
			}
			return sb.ToString();
		}
		public void setLocalName(string arg)
		{
			_local_name = arg;
		}
		public String getLocalName()
		{
			return _local_name;
		}
		public AreaStack getAreaStack() {
			return _main_stack;
		}

		/// <summary>
		/// Each call builds a fresh reversed copy, so a caller may walk it while the real stack
		/// changes.
		/// </summary>
		public GenericList getStackForIteration() {
			return _main_stack.getImplStackCopy().reversed();
		}

		/// <summary>
		/// Returns the stored Property of the first object, in that order, that has the id set;
		/// returns null if none has it.
		/// </summary>
		public Property getAttributeGoingBackUpStack(short id) {
		    foreach (ObjectWithAttributes o in getStackForIteration()) {
				if (o.getHasProperty(id)) {
					return o.internalGet(id);
				}
			}
		    return null;
		}

		/// <summary>
		/// This lookup and the ones after it match with is, so subclasses count, and they return
		/// null when nothing on the stack matches.
		/// </summary>
		public FORegion getContainingRegion() {
		    foreach (ObjectWithAttributes o in getStackForIteration()) {
				if (o is FORegion)
					return (FORegion)o;
			}
		    return null;
		}

		public ObjectWithAttributes getContainingReferenceArea()
		{
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				if (o is AReferenceArea)
					return o;
			}
			return null;
		}

		public FOTableHeaderOrFooter getContainingTableHeaderOrFooter()
        {
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				if (o is FOTableHeaderOrFooter)
					return (FOTableHeaderOrFooter)o;
			}
			return null;
        }

		public FOTableRow getContainingTableRow()
		{
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				if (o is FOTableRow)
					return (FOTableRow)o;
			}
			return null;
		}

		public FOTableBody getContainingTableBody()
		{
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				if (o is FOTableBody)
					return (FOTableBody)o;
			}
			return null;
		}

		public FOListBlock getContainingListBlock()
        {
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				if (o is FOListBlock)
					return (FOListBlock)o;
			}
			return null;
		}

		public FOBlock getContainingBlock()
        {
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				if (o is FOBlock)
					return (FOBlock)o;
			}
			return null;
		}

		public FOTable getContainingTable()
		{
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				if (o is FOTable)
					return (FOTable)o;
			}
			return null;
		}

		public FOStaticContent getContainingStaticContent()
		{
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				if (o is FOStaticContent)
					return (FOStaticContent)o;
			}
			return null;
		}

		public AbstractFlowOrStaticContent getContainingFlowOrStaticContent()
        {
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				if (o is AbstractFlowOrStaticContent)
					return (AbstractFlowOrStaticContent)o;
			}
			return null;
		}

		public FOIndexPageCitationList getContainingIndexPageCitationList()
        {
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				if (o is FOIndexPageCitationList)
					return (FOIndexPageCitationList)o;
			}
			return null;
		}

		public FOIndexKeyReference getContainingIndexKeyReference()
		{
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
				if (o is FOIndexKeyReference)
					return (FOIndexKeyReference)o;
			}
			return null;
		}

		/// <summary>
		/// Uses exact Type.Equals, so unlike the is-based lookups a subclass of a required type
		/// does not match.
		/// </summary>
		public ObjectWithAttributes getGoingBackUpStack(Type[] requiredTypes) {
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
			    Type candidateType = o.GetType();
				for (int i = 0; i < requiredTypes.Length; ++i)
				{
					if (candidateType.Equals(requiredTypes[i]))
					{
						return o;
					}
				}
			}
		    return null;
		} 

		/// <summary>
		/// Each object is checked against requiredTypes before failTypes, so a type in both lists
		/// is returned. For example, with required [FOBlock] and fail [FOTable], a table met before
		/// any block gives null.
		/// </summary>
		public ObjectWithAttributes getGoingBackUpStack(Type[] requiredTypes, Type[] failTypes) {
			foreach (ObjectWithAttributes o in getStackForIteration())
			{
			    Type candidateType = o.GetType();
				int i;
				for (i = 0; i < requiredTypes.Length; ++i)
				{
					if (candidateType.Equals(requiredTypes[i]))
					{
						return o;
					}
				}
				for (i = 0; i < failTypes.Length; ++i)
				{
					if (candidateType.Equals(failTypes[i]))
					{
						return null;
					}
				}
			}
		    return null;
		}

		/// <summary>
		/// Returns the same live stack as getAreaStack, not a copy.
		/// </summary>
		public AreaStack getFOStack() {
			return _main_stack;
		}

		public ObjectWithAttributes popMainStackOnly()
        {
			ObjectWithAttributes old_top = _main_stack.pop();
			return old_top;
        }

		public ObjectWithAttributes popWrapperStackOnly()
        {
			ObjectWithAttributes old_top = _stack_with_wrappers.pop();
			return old_top;
        }
	}
}
