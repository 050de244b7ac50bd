using ibex4.renderer;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.utils;
using ibex4.collections;
using ibex4.regions;
using ibex4.interfaces;
using ibex4.exceptions;

namespace ibex4.layout
{
	/// <summary>
	/// Concrete versions of the abstract solution adaptor which adapt to a particular
	/// object type.
	/// Provisional for now - currently only going to be used for FOBlock and FOTableCell.
	/// If there is no need for any methods outside of the main driver the method
	/// will be moved in here and the driver will be all that is left of SolutionHelper.
	/// The purpose of this is to allow ultimately for all the object type specific code
	/// to be in subclasses of this one and allow it to be replaced when objects have specific
	/// behaviour and to reduce the bulk of the main algorithm code.
	/// </summary>
	internal abstract class SolutionHelperAdaptor
	{
		/// <summary>
		/// _block may be null. Methods that read it check for null or leave it to subclasses.
		/// </summary>
		private ObjectWithAttributes _block;

		public SolutionHelperAdaptor(ObjectWithAttributes b)
		{
			_block = b;
		}

		public virtual int getHeightOfRetainedBottomBorderUncollapsed()
		{
			if (_block != null)
			{
				return _block.getHeightOfRetainedBottomBorderUncollapsed();
			}
			// With no block there is no bottom border to keep, so its height is 0.
			return 0;
		}

		public virtual bool updateUnpositionedBlockList() 
		{
			return false;
		}

		public virtual bool getRemainingLinesAreNotEnoughForWidows(int accepted) 
		{
			return false;
		}

		public virtual void preprocess() { }

		public  virtual bool getWidowsOrphansPreventSplit(bool clipping) 
		{
			return false;
		}

		public abstract int getChildElementsSize();

		public ObjectWithAttributes getBlock() { return _block; }

		public virtual bool childObjectsReplaceCurrentHeaderAndFooter()
		{
			return false;
		}
		public abstract ObjectWithAttributes getChildElementAt(int index);

		/// <summary>
		/// By default any type can be split. Subclasses list the types that cannot.
		/// </summary>
		public virtual bool getTypeCannotBeSplit(ObjectWithAttributes obj) 
		{
			return false;
		}
		
		public virtual void populateWidowOrphanValues(GetAreaContext childContext) { }

		public virtual void moveFootnotes(BlockLevelNode head) { }

		public virtual bool getHeadersAreFixed()
		{
			return true;
		}

		public abstract bool empty();

		/// <summary>
		/// By default the split code is used only when it is needed.
		/// </summary>
		public virtual  bool getAlwaysUseSplitCode() 
		{
			return false;
		}
		
		public abstract BlockLevelNode createObjectOfSameClass(RenderingContext rc);

		public abstract void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child);
		
		public virtual void postSplitProcessing(RenderingContext rc,
			AreaStack stack, FORegion region, BlockLevelNode head,
			bool didSplitLastRow, int current_column_number) { }

		public virtual bool getAllElementsCanBeSplit(RenderingContext rc, GetAreaContext context)
		{
			return true;
		}

		public virtual Solution getClassSpecificSolutionForChild(BlockLevelNode child)
		{
			return null;
		}

		/// <summary>
		/// These throw unless a subclass overrides them, so the driver may call them only for
		/// adaptors that support them.
		/// </summary>
		public virtual ObjectWithAttributes remove_first()
		{
			throw new IbexException("remove_first() not implemented for " + this.GetType().Name);
		}

		public virtual ObjectWithAttributes first()
		{
			throw new IbexException("first() not implemented for " + this.GetType().Name);
		}

		public abstract Solution getClassSpecificSolution();
		
		public virtual int getPendingRowspanForCellsWhichHaveKeepTogether(RenderingContext rc, 
			ObjectWithAttributes row, int mps)
		{
			return 0;
		}

		public virtual bool shouldTryAndSplitRow(RenderingContext rc, int acceptedBlocks,
			 int blocksWithKeepWithNext, int availableExcludingHeader, GetAreaContext context)
		{
			return true;
		}

		public virtual bool getLayoutIsVertical()
		{
			return true;
		}

		/// <summary>
		/// Only a reference area holds floats, so floats for blocks moved to the tail are removed
		/// from the head only in that case.
		/// </summary>
		public virtual void postSplitFloatRemoval(RenderingContext rc, AreaStack stack,
		FORegion region, BlockLevelNode head)
		{
			if(head is AReferenceArea)
			{
				head.removeFloatsForBlocksSplitOff();
			}
		}
		
	}
}
