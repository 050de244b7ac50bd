/*
 * Narrows the content box of _block using the inherited positioning values, with
 * eReferenceOrientation.ninety given to the base. Left, right and width change content_y and
 * content_inline_progression_dimension, while top, bottom and height change content_x and
 * content_block_p_d. Methods that set a size read the old dimension before replacing it, so the
 * order of their two assignments matters. Nothing is clamped.
 */
using ibex4.constants;
namespace ibex4.utils.absolute
{
	class Positioner_Ninety__Zero : Positioner
		, IAreasAreParallel
	{
		public Positioner_Ninety__Zero():base(eReferenceOrientation.ninety)
		{
		}

		//--------------------------------------------------------------------

		public void setTop()
		{
			//1
			this._block.content_x += _top;
			this._block.content_block_p_d -= _top;
		}

		//--------------------------------------------------------------------

		public void setBottom()
		{
			//12
			this._block.content_block_p_d -= _bottom;
		}

		//--------------------------------------------------------------------

		public void setLeft()
		{
			//7
			this._block.content_inline_progression_dimension -= _left;
		}

		//--------------------------------------------------------------------

		public void setRight()
		{
			//6
			this._block.content_inline_progression_dimension -= _right;
			this._block.content_y -= _right;
		}

		//--------------------------------------------------------------------

		public void setWidth()
		{
			//8
			this._block.content_y = _block.content_y - _block.content_inline_progression_dimension + _width;
			// The line above keeps the low edge content_y − content_inline_progression_dimension
			// fixed. For example, y 7000, dimension 5000 and width 1000 give y 3000 and dimension
			// 1000.
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setLeftAndWidth()
		{
			//11
			this._block.content_inline_progression_dimension -= _left;
			this._block.content_y = _block.content_y - _block.content_inline_progression_dimension + _width;
			// The low edge first moves up by _left. For example, y 7000, dimension 5000, left 500
			// and width 1000 give dimension 4500, then y 3500.
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setRightAndWidth()
		{
			//9
			this._block.content_y -= _right;
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setTopAndBottom()
		{
			//4
			this._block.content_x += _top;
			this._block.content_block_p_d -= _top;
			// Top both shifts content_x and shrinks the height, while bottom only shrinks the
			// height.
			this._block.content_block_p_d -= _bottom;
		}

		//--------------------------------------------------------------------

		public void setTopAndHeight()
		{
			//2
			this._block.content_x += _top;
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setHeight()
		{
			//5
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setBottomHeight()
		{
			//3
			this._block.content_x = _block.content_x + _block.content_block_p_d - _bottom - _height;
			// The far edge content_x + content_block_p_d ends _bottom short of its old place. For
			// example, x 0, block_p_d 6000, bottom 500 and height 2000 give x 3500.
			this._block.content_block_p_d = _height;
		}
	}
}
