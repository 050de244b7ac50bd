/*
 * Narrows the content box of _block using the inherited positioning values, with
 * eReferenceOrientation.one_eighty given to the base. Left, right and width change content_x and
 * content_inline_progression_dimension, while top, bottom and height change content_y and
 * content_block_p_d. Size setters read the old dimension before replacing it, and nothing is
 * clamped.
 */
using ibex4.constants;
namespace ibex4.utils.absolute
{
	class Positioner_OneEighty__Zero : Positioner
		, IAreasAreParallel
	{
		public Positioner_OneEighty__Zero():base(eReferenceOrientation.one_eighty)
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
			this._block.content_x += _right;
			// Right moves content_x forward and shrinks the width by the same amount, so the far
			// edge stays where it was.
			this._block.content_inline_progression_dimension -= _right;
		}

		//--------------------------------------------------------------------

		public void setWidth()
		{
			//f
			this._block.content_x = _block.content_x + _block.content_inline_progression_dimension - _width;
			//at this point, idim is still set to the total width available
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setLeftAndWidth()
		{
			//g
			this._block.content_x =
				_block.content_x + _block.content_inline_progression_dimension - _left - _width;
			// The far edge content_x + content_inline_progression_dimension ends _left short of
			// its old place. For example, x 0, dimension 6000, left 1000 and width 2000 give x
			// 3000, so the far edge lands at 5000.
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setRightAndWidth()
		{
			//h
			this._block.content_x += _right;
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setTop()
		{
			//4
			this._block.content_block_p_d -= _top;
		}

		//--------------------------------------------------------------------

		public void setBottom()
		{
			this._block.content_y -= _bottom;
			this._block.content_block_p_d -= _bottom;
		}

		//--------------------------------------------------------------------

		public void setTopAndBottom()
		{
			//10
			this._block.content_block_p_d -= _top;
			this._block.content_y -= _bottom;
			// Top only trims the height, while bottom also moves content_y down.
			this._block.content_block_p_d -= _bottom;
		}

		//--------------------------------------------------------------------

		public void setTopAndHeight()
		{
			//9
			this._block.content_y =
				_block.content_y - _block.content_block_p_d + _top + _height;
			// The low edge content_y − content_block_p_d moves up by _top. For example, y 10000,
			// block_p_d 8000, top 1000 and height 3000 give y 6000, so the low edge goes from 2000
			// to 3000.
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setHeight()
		{
			//8
			this._block.content_y =
				_block.content_y - _block.content_block_p_d + _height;
			// The line above keeps the low edge fixed. For example, y 10000, block_p_d 8000 and
			// height 3000 give y 5000.
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setBottomHeight()
		{
			this._block.content_y -= _bottom;
			this._block.content_block_p_d -= _bottom;
			this._block.content_block_p_d = _height;
		}
	}
}
