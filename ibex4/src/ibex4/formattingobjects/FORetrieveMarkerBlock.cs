/*
 * A block that stands in for a retrieved marker. It counts how many blocks were inserted after it.
 * It does nothing when its own block-progression size is recalculated or when post-layout
 * alignment runs, and it writes nothing to PDF because it uses the null writer.
 */
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.constants;
using ibex4.logging;
using ibex4.fonts;
using ibex4.utils;
using ibex4.destinations.pdf.writers;
using ibex4.regions;
using ibex4.collections;
using ibex4.properties;

namespace ibex4.formattingobjects
{
	class FORetrieveMarkerBlock : FOBlock, IPDFWritable{

		/// <summary>
		/// Starts at zero and only grows through incrementNumInserted; no method here resets it.
		/// </summary>
		private int _numBlocksInsertAfterRetrieveMarker = 0;
		
		public FORetrieveMarkerBlock(RenderingContext rc):base(rc){
		}

		public void incrementNumInserted(){
			_numBlocksInsertAfterRetrieveMarker++;
		}

		public int getNumInserted(){
			return _numBlocksInsertAfterRetrieveMarker;
		}

		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc){
		}

		protected GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			return null;
		}

		public IPDFWriter getWriter(){
			return NullWriter.getInstance();
		}
		
		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
		}
	}
}
