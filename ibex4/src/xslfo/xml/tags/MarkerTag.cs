using System;
using xslfo.collections;
using xslfo.logical;
using torbera.logging;
using xslfo.utils;
using xslfo.formattingobjects;
using System.Xml;

namespace xslfo.xml.tags {
	/// <summary>
	/// fo:marker definition
	/// </summary>
	internal class MarkerTag : Tag {
		public override void start(XMLContext context, GenericMap attrs) {
			XmlReader xr = context.reader;

			// we get the XML for the fo:marker element
			string xml = xr.ReadOuterXml();
			// skip over marker element
			context.noSkipOnNextLoop = true;

			FOMarkerBlock mb = new FOMarkerBlock(context.rc);

			mb.setOuterXML(xml);

			try {
				XmlTextReader xtr = new XmlTextReader(
					xml, XmlNodeType.Document, context.getParserContext());
				xtr.XmlResolver = null;
				GenericMap markerAttrs = new GenericMap();
				if (XmlNodeType.Element == xtr.MoveToContent()) {
					if (xtr.HasAttributes) {
						while (xtr.MoveToNextAttribute()) {
							markerAttrs.Add(xtr.Name, xtr.Value);
						}
					}
				}
				xtr = null;

				mb.setProperties_ZOrder_Parent(markerAttrs, context);

				// Property id 168 is read as the key under which the marker is registered; a null
				// value skips registration.
				string marker_name = mb.get((short)168).getString(mb);

				if (marker_name != null) {
					// register the marker under its class name
					context.rc.addMarker(marker_name, mb);
				}

				// find out which page sequence we are in and remember its object number
				// so that after formation of the page refs we can retrieve all the 
				// fo:marker elements that belong to each page

				PageSequence sequence = (PageSequence)mb.getContainingPageSequence();
				if (sequence != null) {
					mb.setOwningPageSequenceObjectNumber(sequence.getObjectNumber());
				}

				FOTable table = mb.getContainingTable();
				if (table != null) {
					// The table's row count at this point records where the marker sits among the
					// table rows.
					mb.setRowsInTableBeforeMarker(table.getRowCountInAllBodies());
				}

				// we also want to let the parent know that it holds markers
				ObjectWithAttributes p = mb.getParent();
				if (p != null && (p is FOFlow || p is FOStaticContent)) {
					mb.setIsTopLevel(true);
				}

				// The marker is registered with both its parent and the current stack top, which
				// may be the same object.
				if (p != null) {
					p.addMarker(mb);
				}

				ObjectWithAttributes iow = context.peek();
				if (iow != null) {
					iow.addMarker(mb);
				}
			} catch (Exception ex) {
				Logger.getLogger().warning("Failed to read attributes of fo:marker element", ex);
			}
		}
	}
}
