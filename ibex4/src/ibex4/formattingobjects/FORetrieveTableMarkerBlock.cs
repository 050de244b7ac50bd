/*
 * A placeholder block for a retrieved table marker. It holds the marker kind given at
 * construction, a count of preceding rows, the marker's outer XML and the logical page the marker
 * occurs on. Its content as a string is that outer XML, and it writes nothing to PDF.
 */
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.constants;
using ibex4.logging;
using ibex4.fonts;
using ibex4.utils;
using ibex4.destinations.pdf.writers;
using ibex4.collections;
using ibex4.regions;

namespace ibex4.formattingobjects
{
	class FORetrieveTableMarkerBlock : FOBlock, ABlockWhichNeedsToKnowThePageItIsOn, IPDFWritable{
		/// <summary>
		/// Equals the default value of _logicalPage, so a block whose page was never set reports
		/// this value from getLogicalPage.
		/// </summary>
		public const int PAGE_NOT_POSITIONED = 0;

		private int _preceedingRowCount;
		private eTableMarker _type;
		private string _outerXML;
		private int _logicalPage;
		
		public FORetrieveTableMarkerBlock(RenderingContext rc, eTableMarker type):base(rc){
			_type = type;
		}

		public void setPreceedingRowCount(int arg){
			_preceedingRowCount = arg;
		}
		
		public int getPreceedingRowCount(){
			return _preceedingRowCount;
		}

		public void setOuterXML(string arg){
			_outerXML = arg;
		}

		public string getOuterXML(){
			return _outerXML;
		}

		public int getLogicalPage()
		{
			return _logicalPage;
		}

		public void setLogicalPageOnWhichMarkerOccurs(int page){
			_logicalPage = page;
		}

		public string getContentAsString(RenderingContext rc)
		{
			return _outerXML;
		}

		public override IPDFWriter getWriter()
		{
			return NullWriter.getInstance();
		}
	}
}
