/*
 * Narrows the content box of _block using the inherited _left, _right, _top, _bottom, _width and
 * _height values, with eReferenceOrientation.two_seventy given to the base. Left, right and width
 * change content_y and content_inline_progression_dimension, while top, bottom and height change
 * content_x and content_block_p_d. Every method edits the box in place and nothing is clamped, so
 * an offset larger than the current dimension leaves that dimension negative.
 */
using ibex4.constants;
namespace ibex4.utils.absolute
{
	class Positioner_Ninety_OneEighty : Positioner
		, IAreasAreParallel
	{
		public Positioner_Ninety_OneEighty():base(eReferenceOrientation.two_seventy)
		{
		}

		//--------------------------------------------------------------------

		public void setLeft()
		{
			//j
			this._block.content_inline_progression_dimension -= _left;
		}

		//--------------------------------------------------------------------

		public void setRight()
		{
			//i
			this._block.content_y -= _right;
			this._block.content_inline_progression_dimension -= _right;
		}

		//--------------------------------------------------------------------

		public void setWidth()
		{
			//f
			this._block.content_y = _block.content_y - _block.content_inline_progression_dimension + _width;
			// This assignment must follow the line above, which reads the old dimension so that
			// the low edge content_y − content_inline_progression_dimension stays put. For
			// example, y 10000, dimension 6000 and width 2000 give y 6000 and dimension 2000.
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setLeftAndWidth()
		{
			//g
			this._block.content_inline_progression_dimension -= _left;
			// Here the low edge first moves up by _left. For example, y 10000, dimension 6000,
			// left 1000 and width 2000 give dimension 5000, then y 7000, then dimension 2000.
			this._block.content_y = _block.content_y - _block.content_inline_progression_dimension + _width;
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setRightAndWidth()
		{
			//h
			this._block.content_y -= _right;
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setTop()
		{
			//4
			this._block.content_x += _top;
			this._block.content_block_p_d -= _top;
		}

		//--------------------------------------------------------------------

		public void setBottom()
		{
			//5
			this._block.content_block_p_d -= _bottom;
		}

		//--------------------------------------------------------------------

		public void setTopAndBottom()
		{
			//10
			this._block.content_x += _top;
			this._block.content_block_p_d -= _top;
			this._block.content_block_p_d -= _bottom;
		}

		//--------------------------------------------------------------------

		public void setTopAndHeight()
		{
			//9
			this._block.content_x += _top;
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setHeight()
		{
			//8
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setBottomHeight()
		{
			//7
			this._block.content_x = _block.content_x + _block.content_block_p_d - _bottom - _height;
			// The far edge content_x + content_block_p_d ends _bottom short of its old place. For
			// example, x 0, block_p_d 8000, bottom 1000 and height 3000 give x 4000, so the far
			// edge lands at 7000.
			this._block.content_block_p_d = _height;
		}
	}
}
