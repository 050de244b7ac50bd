using System;
using ibex4.constants;
using ibex4.destinations;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.logical.blocks{
internal abstract class Block :FONodeWithDynamicContent,ICloneable{
	/// <summary>
	/// a tweaker to force an f-o to recalc its formatting pass
	/// </summary>
	protected int formattedToWidth = UNFORMATTED;
	/// <summary>
	///  THIS *must* match any negative or low widths that get passed in
	/// otherwise things will cycle indefinitely. note we use a LOW number not -1
	/// </summary>
	protected static int UNFORMATTED = -1;

	private static long _uniqueIdSource= 1L;
	private bool _pending;
	private long _uniqueId;
	private bool multiUse;

	/// <summary>
	/// The dynamic-content flag is cleared first, so subclasses can turn it on in their own
	/// constructors, which run after this one.
	/// </summary>
	public Block(RenderingContext rc):base(rc){
		// default is to indicate nothing dynamic known
		// a sublcass will indicate if it has ... use setHasDynamicContent(true)
		setHasDynamicContent(false);
		// Ids are drawn from one static counter shared by every Block. They start at 1 and grow by
		// one per instance.
		_uniqueId =  _uniqueIdSource++;
		}

	public long getUniqueId(){return _uniqueId;}
	/// <summary>
	/// unless told otherwise i say yes
	/// </summary>
	///  <remarks>you are allowed to delete me between rendering passes
	/// but only if the user has not mustkeep me via getIWantToBeCalledAgain()
	/// some blocks are specified as multi-use and in this case are not allowed to be
	/// deleted by the engine.</remarks>
	/// <returns></returns>
	public bool canBeCleared(){
		// Either flag keeps the block. It may be cleared only when both flags are false.
		if(multiUse){return false;}
		if(_pending){return false;}
		return true;
		}
	/// <summary>
	/// tell me what size (in mps) you were formatted to last time
	/// </summary>
	/// <returns></returns>
	public int getFormattedToWidth(){
		return formattedToWidth;
		}
	/// <summary>
	///  forget about the last width you formatted to and format anyway
	/// </summary>
	public void forceFormatToWidthToBeCalled(){
		// A formatting pass takes -1 to mean nothing has been formatted, so the next pass always
		// formats again.
		formattedToWidth = UNFORMATTED;
		}

	/// <summary>
	/// daignostic
	/// </summary>
	public virtual void reset(){
		}
	/// <summary>
	/// set the parent of a block to be the page
	/// override this for those blocks - like XREF and BOOKMARK
	/// that would really like to be children of the page
	/// </summary>
	/// <returns></returns>
	public virtual bool setParentToDocument(){return true;}
	}
}
