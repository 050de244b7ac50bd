using System;
using xslfo.contrib.elementzoomer;
using xslfo.destinations;
using xslfo.layout;
using xslfo.logical;
using xslfo.renderer;
using xslfo.collections;
using xslfo.properties.generated;
using xslfo.utils;
using xslfo.constants;
using xslfo.interfaces;
using torbera.logging;
using xslfo.contrib.hyphen;
using torbera;
using torbera.interfaces;

namespace xslfo.formattingobjects
{
	internal class FOMarkerBlock : FOCompositeBlock , IPDFWritable
	{

		private bool _markerHasBeenPlaced;
		private int _firstPageTheAreaContainingMarkerIsOn;
		private int _lastPageTheAreaContainingMarkerIsOn;
		private long _owningPageSequence;
		private int _rowsInTableBeforeMarker;
		private string _outerXML;

		public FOMarkerBlock(RenderingContext rc) : base(rc)
		{
		}

		public void setOuterXML(string arg)
		{
			_outerXML = arg;
		}

		public string getOuterXML()
		{
			return _outerXML;
		}

		public string getContentAsString(RenderingContext rc)
		{
			return _outerXML;
		}

		public override IPDFWriter getWriter()
		{
			// A marker writes nothing to the PDF; its content is only taken through its stored
			// XML.
			return xslfo.destinations.pdf.writers.NullWriter.getInstance();
		}

		public void setRowsInTableBeforeMarker(int num)
		{
			_rowsInTableBeforeMarker = num;
		}

		public int getRowsInTableBeforeMarker()
		{
			return _rowsInTableBeforeMarker;
		}

		public bool hasBeenPlaced()
		{
			return _markerHasBeenPlaced;
		}

		/// <summary>
		/// The first call fixes both first and last page; later calls can only move the last page
		/// forward, so page order of calls does not matter.
		/// </summary>
		public void updatePlacedPages(int logicalPageNumber)
		{
			if (!_markerHasBeenPlaced)
			{
				_lastPageTheAreaContainingMarkerIsOn = logicalPageNumber;
				_firstPageTheAreaContainingMarkerIsOn = logicalPageNumber;
				_markerHasBeenPlaced = true;
			}
			else
			{
				_lastPageTheAreaContainingMarkerIsOn = Math.Max(_lastPageTheAreaContainingMarkerIsOn, logicalPageNumber);
			}
		}

		public bool startsOnPage(int pno)
		{
			if (_markerHasBeenPlaced && _firstPageTheAreaContainingMarkerIsOn == pno)
			{
				return true;
			}
			return false;
		}

		public bool isOnPage(int pno)
		{
			// Every page query returns false until the marker has been placed at least once.
			if (_markerHasBeenPlaced && _firstPageTheAreaContainingMarkerIsOn <= pno && _lastPageTheAreaContainingMarkerIsOn >= pno)
			{
				return true;
			}
			return false;
		}

		public bool endsOnPage(int pno)
		{
			if (_markerHasBeenPlaced && _lastPageTheAreaContainingMarkerIsOn == pno)
			{
				return true;
			}
			return false;
		}

		public bool startsOnOrBeforePage(int pno)
		{
			if (_markerHasBeenPlaced && _firstPageTheAreaContainingMarkerIsOn <= pno)
			{
				return true;
			}
			return false;
		}

		public bool startsBeforePage(int pno)
		{
			if (_markerHasBeenPlaced && _firstPageTheAreaContainingMarkerIsOn < pno)
			{
				return true;
			}
			return false;
		}

		public void setOwningPageSequenceObjectNumber(long ps)
		{
			_owningPageSequence = ps;
		}

		public long getOwningPageSequenceObjectNumber()
		{
			return _owningPageSequence;
		}
	}
}
