using System;
using System.Diagnostics;
using xslfo.constants;
using xslfo.utils.creators;
using xslfo.renderer;
using xslfo.collections;
using System.Xml;
using xslfo.layout;
using torbera.logging;
using xslfo.utils;
using xslfo.destinations.pdf.writers;
using xslfo.visitors;
using xslfo.access;
using xslfo.utils.helpers;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.xml;
namespace xslfo.formattingobjects
{
	/// <summary><c>fo:table-header</c> and <c>fo:table-footer</c> formatter</summary>
	internal abstract class FOTableHeaderOrFooter : FOTableBody , ICloneable
	{
		private const short MARKER_CLASS_NAME = 168;
		private const short RETRIEVE_CLASS_NAME = 169;
		private const short RETRIEVE_POSITION = 172;
		private const short RETRIEVE_BOUNDARY = 173;

		/// <summary>
		/// True while rows created from markers are being added
		/// </summary>
		private bool _insertingMarkersNow;


		/// <summary>
		/// Rows added from the source document
		/// </summary>
		private GenericList _orginalRows = new GenericList();


		/// <summary>
		/// Rows added from retrieved table markers
		/// </summary>
		private GenericList _markerRows = new GenericList();


		private GenericList _retrieveTableMarkers;


		public FOTableHeaderOrFooter(RenderingContext rc) : base(rc)
		{
		}


		/// <summary>
		/// Overrides the FOBlock method, chooses whether to just store the row
		/// as a original or a row, or also as a marker.
		/// </summary>
		public override void add(FOTableRow row)
		{
			if (row == null)
			{
				return;
			}
			if (_insertingMarkersNow)
			{
				_markerRows.push_back(row);
			}
			else
			{
				_orginalRows.push_back(row);
			}
			base.add(row);
		}


		/// <summary>
		/// Headers and footers are always rendered whole, never split.
		/// </summary>
		public override bool permitRenderOfPartialTable()
		{
			return false;
		}


		public override object Clone()
		{
			return base.Clone();
		}


		/// <returns> boolean true if there are any markers attached
		/// to this object that need to appear in the region.
		/// </returns>
		public bool hasAnyTableMarkers()
		{
			if (_retrieveTableMarkers != null && (_retrieveTableMarkers.size() > 0))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds a retrieve table marker object to be inserted when
		/// the method beforePositioningChildBlocks is called.
		/// </summary>
		public void addRetrieveTableMarker(FORetrieveTableMarkerBlock ret)
		{
			if (_retrieveTableMarkers == null)
			{
				_retrieveTableMarkers = new GenericList();
			}
			_retrieveTableMarkers.push_back(ret);
		}

		private void removeMarkerRows()
		{
			if (_markerRows.size() == 0)
			{
				return ;
			}

			foreach (FOTableRow row in _markerRows)
			{
				deleteRow(row);
			}

			_markerRows.Clear();
		}

		public void beforePositioningChildBlocks(RenderingContext rc)
		{
			//Remove old marker rows
			removeMarkerRows();				

			if (_retrieveTableMarkers == null || _retrieveTableMarkers.size() == 0)
			{
				return ;
			}

			//Top Table
			FOTable topTable = getContainingTable();

			if (topTable == null)
			{
				Logger.getLogger().severe("FOTableHeaderOrFooter::beforePositioningChildBlocks cannot find containing table");
				return ;
			}

			GenericList markers = new GenericList();

			//add markers derived in structure-order
			markers.add_range(topTable.getMarkers());

			GenericList markersOnPriorPages = topTable.getMarkersOnPriorPages();

			markers.add_range(markersOnPriorPages);

			//add the markers derived in row-order
			GenericList rowMarkers = new GenericList();
			MarkerCollectorVisitorRowOnly mcv2 = new MarkerCollectorVisitorRowOnly(rowMarkers);
			topTable.accept(mcv2);

			markers.add_range(rowMarkers);

			foreach (FORetrieveTableMarkerBlock retriever in _retrieveTableMarkers)
			{
				// Find out the marker class name to retrieve
				string rcname = retriever.get(RETRIEVE_CLASS_NAME).getString(retriever);

				string rboundary = retriever.get(RETRIEVE_BOUNDARY).getString(retriever);
				string rposition = retriever.get(RETRIEVE_POSITION).getString(retriever);

				if (retriever.hasProperty(RETRIEVE_CLASS_NAME) == false)
				{
					Logger.getLogger().warning("fo:retrieve-table-marker has no retrieve-class-name attribute");
					continue;
				}
				if (StringHelper.nullOrEmpty(rcname))
				{
					Logger.getLogger().warning("fo:retrieve-table-marker has empty retrieve-class-name attribute");
					continue;
				}

				int insertAfter = retriever.getPreceedingRowCount();

				// A preceding-row count beyond the rows present means there is no valid insertion
				// point, so this retriever is skipped.
				if (insertAfter > getRowCount())
				{
					Logger.getLogger().severe("FOTableHeaderOrFooter::beforePositioningChildBlocks, insertAfter=" + insertAfter + " row count is " + getRowCount());
					continue;
				}

				// Marker rows from earlier retrievers in this pass already sit in the row list, so
				// the position read from the source is shifted past them.
				insertAfter += _markerRows.size();

				FOMarkerBlock marker = null;
				//Scan the table
				GenericList scan;

				if ("page".Equals(rboundary))
				{
					//All markers on this page
					scan = new GenericList();

					foreach (FOMarkerBlock m in markers)
					{
						// With a "page" boundary, markers on the current logical page qualify, and
						// so do markers collected in row order whatever their page.
						if (m.isOnPage(rc.getCurrentPage().getLogicalPageNumber()))
						{
							scan.push_back(m);
						}
						else if (rowMarkers.Contains(m))
						{
							scan.push_back(m);
						}
					}
				}
				else
				{
					//All Markers including those we carried over from the prior page
					scan = markers;
				}

				if (scan != null && scan.size() > 0)
				{
					if ("last-starting-within-table".Equals(rposition))
					{
						foreach (FOMarkerBlock m in scan)
						{
							if (rcname.Equals(m.get(MARKER_CLASS_NAME).getString(m)))
							{
								marker = m;
							}
						}
					}
					else if ("first-starting-within-table".Equals(rposition))
					{
						foreach (FOMarkerBlock m in scan)
						{
							if (rcname.Equals(m.get(MARKER_CLASS_NAME).getString(m)))
							{
								marker = m;
								break;
							}
						}
					}
					else
					{
						// No break here, so when several markers share the class name, the last
						// match in scan order is used.
						foreach (FOMarkerBlock m in scan)
						{
							string mcname = m.get(MARKER_CLASS_NAME).getString(m);

							if (rcname.Equals(mcname))
							{
								marker = m;
							}
						}
					}
				}

				if (marker == null)
				{
					Logger.getLogger().warning("fo:retrieve-table-marker has retrieve-class-name \"" + rcname + "\" but no such marker found in table");
					continue;
				}

				//Process, taking note of the state of _insertingMarkersNow which will append to _markerRows
				//the overall effect is to push rows after the row specified down!
				//we put them back later
				GenericList poppedRows = new GenericList();
				FORowCollection rows = getRows();

				// Rows after the insertion point are held aside so the parsed marker rows are
				// appended at that point; they are pushed to the front to keep their order.
				while (rows.size() > insertAfter)
				{
					poppedRows.push_front(rows.RemoveLast());
				}

				string content = marker.getOuterXML();
				XMLContext xmlcontext = new XMLContext();
				InternalFODocument iDoc = (InternalFODocument) rc.getDocument();
				SAXLoaderFO loader = new SAXLoaderFO(iDoc, null);
				xmlcontext.saxloaderimpl = new SAXLoaderImplFO(iDoc, loader);
				xmlcontext.push(this);
				xmlcontext.rc = rc;
				xmlcontext.depthAdjustment = area_zOrder;
				xmlcontext.overallLoader = loader;

				if (content != null && loader != null)
				{
					bool didpush = false;
					bool detectedtablerow = false;
					// While this flag is set, add() records each new row in _markerRows, so it can
					// be removed before the next layout pass.
					_insertingMarkersNow = true;
					try
					{
						xmlcontext.pushReaderForElement(content);
						didpush = true;
						xmlcontext.peek();
						
						while ((xmlcontext.noSkipOnNextLoop || xmlcontext.reader.Read()))
						{
							if (xmlcontext.noSkipOnNextLoop)
							{
								xmlcontext.noSkipOnNextLoop = false;
							}
							if ((xmlcontext.reader.NodeType == XmlNodeType.Whitespace) || (xmlcontext.reader.NodeType == XmlNodeType.Comment) || (xmlcontext.reader.NodeType == XmlNodeType.XmlDeclaration))
							{
								continue;
							}
							if ("marker".Equals(xmlcontext.reader.LocalName))
							{
								continue;
							}
							// Only the first element is checked; once a table-row has been seen,
							// nested cell content passes through.
							if (detectedtablerow == false && xmlcontext.reader.NodeType == XmlNodeType.Element)
							{
								if (!(xmlcontext.reader.LocalName == "fo:table-row" || xmlcontext.reader.LocalName == "table-row"))
								{
									Logger.getLogger().severe("fo:marker elements contained in tables must be fo:table-row elements");
									break;
								}
								else
								{
									detectedtablerow = true;
								}
							}
							loader.processNode(xmlcontext, xmlcontext.saxloaderimpl);
						}
						
					}
					catch (Exception ex)
					{
						Logger.getLogger().warning("Exception creating content from fo:retrieve-marker at " + marker.getXMLLocation(), ex);
					}
					finally
					{
						//Return State
						_insertingMarkersNow = false;
						if (didpush == true)
						{
							xmlcontext.popReader();
						}

						//Put popped rows back
						if (poppedRows.size() > 0)
						{
							// Held-back rows go back after the inserted marker rows, keeping their
							// original order.
							foreach (FOTableRow row in poppedRows)
							{
								rows.push_back(row);
							}
						}
					}
				}
			}

			// Child blocks are positioned again only when marker rows were inserted and an earlier
			// positioning context exists to reuse.
			if (_markerRows.size() > 0)
			{
				if (_positioningContext!=null){
					positionChildBlocks(_positioningContext, _positioningContext.controllingReferenceArea, _positioningContext.blockProgressionDimensionLimit, _positioningContext.discardOverflow, new Spacing());
				}else{
					_positioningContext=null;
				}
			}
		}
	}

    internal class FOTableHeader : FOTableHeaderOrFooter, ICloneable
    {
        public FOTableHeader(RenderingContext rc)
            : base(rc)
        {
        }
    }

    internal class FOTableFooter : FOTableHeaderOrFooter, ICloneable
    {
        public FOTableFooter(RenderingContext rc)
            : base(rc)
        {
        }
    }
}
