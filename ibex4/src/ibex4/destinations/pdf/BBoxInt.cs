using System;

namespace ibex4.destinations.pdf{

/// <summary>
/// the corners of the bounding box
/// </summary>
internal struct BBoxInt{
	/// <summary>
	/// lower left x
	/// </summary>
	public int llx;
	/// <summary>
	/// lower left y
	/// </summary>
	public int lly;
	/// <summary>
	/// upper right x
	/// </summary>
	public int urx;
	/// <summary>
	/// upper right y
	/// </summary>
	public int ury;
	/// <summary>
	/// get the width of this box
	/// </summary>
	/// <returns></returns>
	public int getWidth(){
		// Not made absolute, so the result is negative when urx is left of llx.
		int ret = this.urx-this.llx;
		return ret;
		}
	/// <summary>
	/// get the height of this box
	/// </summary>
	/// <returns></returns>
	public int getHeight(){
		// Absolute, so the height is positive whichever of lly and ury is larger.
		return (int) Math.Abs(this.ury-this.lly);
		}
	
	/// <summary>
	/// use when you want to treat the bounding box like a geometry class
	/// - gets the width and height from it as Left and Top will always be 0
	/// </summary>
	/// <remarks>
	/// In a bounding box the LLX value is truly ON the left edge and the
	/// cursor or 0,0 isLHS of this meaning an  X value of 72 places the box
	/// 72+box width, not the standard 72 in from the LHS.
	/// This is understandable as the creator of the bounding box has likely
	/// described the whole glyph, not just one instance. it is upto the 
	/// app that calls renderingLayout to consider this.
	/// 
	/// Note: the document need not a bounding box at all, if one is supplied
	/// then all ops will fail if they are outside this
	/// this = a return copy of this bounding box normalised
	/// </remarks>
	public BBoxInt normalised(){
		// A copy of this struct, so this box is left unchanged. Example: llx 10, lly 20, urx 110,
		// ury 70 gives urx 100, llx 0, lly -50, ury 0. Width stays 100, and getHeight still gives
		// 50 because it uses the absolute value.
		BBoxInt me = this;
        me.urx =me.urx-me.llx;
        me.llx = 0;
        me.lly = me.lly-me.ury;
        me.ury = 0;
        return me;
	}
	/// <summary>
	/// round all numbers to this decimal
	///</summary>
	/// <param name="decimals"></param>
	public void round(int decimals){
		this.urx = (int)Math.Round(Math.Round((double)this.urx/1000, decimals)*1000);
		this.llx = (int)Math.Round(Math.Round((double)this.llx/1000, decimals)*1000);
		this.lly = (int)Math.Round(Math.Round((double)this.lly/1000, decimals)*1000);
		this.ury = (int)Math.Round(Math.Round((double)this.ury/1000, decimals)*1000);
	}
	/// <summary>
	/// convert from mos thou 12.345678 to floats
	/// </summary>
	/// <returns></returns>
	public BBoxInt fromMos(){
		BBoxInt me=this;
		// Integer division truncates toward zero, so 12345 becomes 12 and -12345 becomes -12.
		me.urx = me.urx/1000;
		me.llx = me.llx/1000;
		me.lly = me.lly/1000;
		me.ury = me.ury/1000;
		return me;
	}
	}
}
