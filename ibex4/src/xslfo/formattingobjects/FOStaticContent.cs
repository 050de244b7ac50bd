/*
 * Keeps the raw XML of a static-content element and the blocks built from it. replayOntoRegion
 * re-parses that stored XML through the shared loader, fills the child list again and hands the
 * blocks to a region. setOuterXML must be called first, or the replay does nothing. The blocks can
 * be read back with getChildren, getFirstChild and getLastChild.
 */
using System;
using xslfo.collections;
using xslfo.constants;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logical;
using xslfo.regions;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.caches;
using xslfo.utils.helpers;
using xslfo.xml;
using System.Diagnostics;
using System.Xml;
using xslfo.xml.tags;
namespace xslfo.formattingobjects
{
	/// <summary>
	/// Summary description for FOStaticContent.
	/// </summary>
	internal class FOStaticContent : FlowOrStaticContent, IContainBlocks ,AnObjectWhichDoesNotCreateAreas
	{
		private GenericList _containedRetrieveMarkers = new GenericList();
		private string _outerXML = null;
		private GenericList _children = new GenericList();
		public FOStaticContent(RenderingContext rc) : base(rc)
		{
		}
		public void setOuterXML(string xml)
		{
			this._outerXML = xml;
		}
		public void add(FOBlock child)
		{
			_children.Add(child);
		}
		public string getOuterXML()
		{
			return this._outerXML;
		}
		public GenericList getChildren() {
			return this._children;
		}
		public bool hasChildren() {
			// This tests whether outer XML was stored, not whether _children holds blocks, so it
			// can return true while isEmpty also returns true.
			return this._outerXML != null;
		}
		public FOBlock getLastChild()
		{
			if(_children != null && _children.Count > 0)
			{
				return (FOBlock)_children.last();
			}
			return null;
		}
		public FOBlock getFirstChild()
		{
			if(_children != null && _children.Count > 0)
			{
				return (FOBlock)_children.first();
			}
			return null;
		}
		public override void dumpPosition() 
		{
			ObjectWithAttributes att = getParent();

			// Indents the trace one level so each block's output nests under this element, then
			// restores the level.
			Trace.IndentLevel++;
			foreach(FOBlock block in _children)
			{
				
				block.dumpPosition();
			}
			Trace.IndentLevel--;
		}
		public bool isEmpty()
		{
			return _children == null || _children.Count == 0;
		}

		public void replayOntoRegion(FORegion region, XMLContext context)
		{
			if(region == null || context == null)
			{
				return;
			}
			// Clears blocks from any earlier replay, so each call rebuilds the list from the XML
			// alone. This happens before the XML check, so a call with no stored XML still leaves
			// the list empty.
			getChildren().Clear();
			string outer = getOuterXML();
			SAXLoaderFO loader = context.overallLoader;
			if(outer == null || loader == null)
			{
				return;
			}
			bool pushedReader = false;
			try
			{
				context.pushReaderForElement(outer);
				pushedReader = true;
				ObjectWithAttributes parent = context.peek();
				setParent(parent);
				// With this object on top of the context stack, the loader's processNode sees it
				// as the current parent for the nodes it builds.
				context.push(this);
				// When noSkipOnNextLoop is set, the reader is already positioned on a node to
				// handle, so Read is not called; the flag is then cleared so the next pass
				// advances.
				while(context.noSkipOnNextLoop || context.reader.Read())
				{
					if(context.noSkipOnNextLoop)
					{
						context.noSkipOnNextLoop = false;
					}
					if(context.reader.NodeType == XmlNodeType.Whitespace || context.reader.NodeType == XmlNodeType.Comment || context.reader.NodeType == XmlNodeType.XmlDeclaration)
					{
						continue;
					}
					// The opening static-content tag is skipped because this object already stands
					// for it; passing it on would build a second one.
					if(context.reader.NodeType == XmlNodeType.Element && "static-content".Equals(context.reader.LocalName))
					{
						continue;
					}
					else if(context.reader.NodeType == XmlNodeType.EndElement && "static-content".Equals(context.reader.LocalName))
					{
						// At the closing tag, the blocks collected so far are given to the region.
						region.addTopLevelBlocks(getChildren());
					}
					else
					{
						loader.processNode(context, context.saxloaderimpl);
					}
				}
			}
			catch(Exception e)
			{
				torbera.logging.Logger.getLogger().warning("Exception creating static content from fo:static-content at " + getXMLLocation(), e);
			}
			finally
			{
				// The reader is popped only if the push succeeded. The stack is popped only when
				// this type is on top, so a failure before the push leaves the caller's stack
				// unchanged.
				if(pushedReader)
				{
					context.popReader();
				}
				if(context.peek() is FOStaticContent)
				{
					context.pop();
				}
			}
		}
	}
}
