/*
 * Keeps a marker's captured outer XML, byte offset, table row count and owning page sequence
 * number, and tracks the range of logical pages that the area containing it lands on.
 * updatePlacedPages must run before the page queries mean anything: until its first call, every
 * one of them returns false.
 */
using System;
using ibex4.logical;
using ibex4.renderer;
using ibex4.collections;
using ibex4.utils;
using ibex4.constants;
using ibex4.interfaces;

namespace ibex4.formattingobjects
{
	internal class FOMarker : FOBlock , IPDFWritable
	{

		private bool _markerHasBeenPlaced;
		private int _firstPageTheAreaContainingMarkerIsOn;
		private int _lastPageTheAreaContainingMarkerIsOn;
		private long _owningPageSequence;
		private int _rowsInTableBeforeMarker;
		private string _outerXML;
		private long _byte_offset;

		public FOMarker(RenderingContext rc) : base(rc)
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

		/// <summary>
		/// The offset of the fo:marker element, so its content can be read again when it is retrieved.
		/// </summary>
		public void setByteOffset(long off)
		{
			_byte_offset = off;
		}

		public long getByteOffset()
		{
			return _byte_offset;
		}

		/// <summary>
		/// rc is not read; the result is the stored outer XML, which stays null until setOuterXML
		/// is called.
		/// </summary>
		public string getContentAsString(RenderingContext rc)
		{
			return _outerXML;
		}

		public override IPDFWriter getWriter()
		{
			return ibex4.destinations.pdf.writers.NullWriter.getInstance();
		}

		public void setRowsInTableBeforeMarker(int num)
		{
			_rowsInTableBeforeMarker = num;
		}

		public int getRowsInTableBeforeMarker()
		{
			return _rowsInTableBeforeMarker;
		}

		public bool getHasBeenPlaced()
		{
			return _markerHasBeenPlaced;
		}

		/// <summary>
		/// The first call fixes both ends of the range, and later calls only push the end forward,
		/// so pages 5, 7, then 6 give first 5 and last 7.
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
				// Max keeps a later call with an earlier page from shrinking the range.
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

		public bool getIsOnPage(int pno)
		{
			// Inclusive at both ends: with first 5 and last 7, pages 5 to 7 return true.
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

		/// <summary>
		/// The comparison is strict, so the first page itself gives false here but true in
		/// startsOnOrBeforePage.
		/// </summary>
		public bool startsBeforePage(int pno)
		{
			if (_markerHasBeenPlaced && _firstPageTheAreaContainingMarkerIsOn < pno)
			{
				return true;
			}
			return false;
		}

		public void setContainingPageSequenceObjectNumber(long ps)
		{
			_owningPageSequence = ps;
		}

		public long getContainingPageSequenceObjectNumber()
		{
			return _owningPageSequence;
		}
	}
}
