using xslfo.renderer;
using xslfo.interfaces;
using xslfo.constants;
using xslfo.logging;
using xslfo.exception;
using xslfo.fonts;
using xslfo.utils;
using xslfo.destinations.pdf.writers;
using xslfo.regions;
using xslfo.layout.breaking.alignment;
using xslfo.collections;
using xslfo.layout.areas;
using xslfo.properties;

namespace xslfo.formattingobjects
{
	/// <summary>
	/// Writes nothing itself (NullWriter); it only counts the blocks inserted after the retrieved
	/// marker.
	/// </summary>
	class FORetrieveMarkerBlock : FOBlock, IPDFWritable{

		private int _numBlocksInsertAfterRetrieveMarker = 0;
		
		public FORetrieveMarkerBlock(RenderingContext rc):base(rc){
		}

		public void incrementNumInserted(){
			_numBlocksInsertAfterRetrieveMarker++;
		}

		public int getNumInserted(){
			return _numBlocksInsertAfterRetrieveMarker;
		}

		/// <summary>
		/// Intentionally empty: the block keeps its current block-progression dimension.
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc){
		}

		/// <summary>
		/// Null means no children have to split for this block to split.
		/// </summary>
		protected override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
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
