/*
 * Narrows the content box of _block using the inherited positioning values, with
 * eReferenceOrientation.one_eighty given to the base. Top, bottom and width change content_x and
 * content_inline_progression_dimension, while left, right and height change content_y and
 * content_block_p_d. Every method edits the box in place and nothing is clamped.
 */
using ibex4.constants;
namespace ibex4.utils.absolute
{
	class Positioner_Ninety_Then_Ninety : Positioner
		, IAreasAreNotParallel
	{
		public Positioner_Ninety_Then_Ninety():base(eReferenceOrientation.one_eighty)
		{
		}


		//--------------------------------------------------------------------

		public void setTop()
		{
			//1
			_block.content_x += _top;
			this._block.content_inline_progression_dimension -= _top;
		}

		//--------------------------------------------------------------------

		public void setBottom()
		{
			//7
			this._block.content_inline_progression_dimension -= _bottom;
		}

		//--------------------------------------------------------------------

		public void setLeft()
		{
			//4
			this._block.content_block_p_d -= _left;
		}

		//--------------------------------------------------------------------

		public void setRight()
		{
			//5
			this._block.content_y -= _right;
			this._block.content_block_p_d -= _right;
		}

		//--------------------------------------------------------------------

		public void setRightAndHeight()
		{
			//6
			this._block.content_y -= _right;
			this._block.content_block_p_d = _height;

		}

		//--------------------------------------------------------------------

		public void setWidth()
		{
			//8
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setHeight()
		{
			//9
			this._block.content_y = _block.content_y - _block.content_block_p_d + _height;
			// This assignment follows the recomputation of content_y from the old block_p_d, which
			// keeps the low edge content_y − content_block_p_d fixed. For example, y 9000,
			// block_p_d 5000 and height 2000 give y 6000.
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setLeftAndHeight()
		{
			//z-but-not-Ninety-9
			this._block.content_y = this._block.content_y - this._block.content_block_p_d + _left + _height;
			// The low edge moves up by _left. For example, y 9000, block_p_d 5000, left 500 and
			// height 2000 give y 6500.
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setTopAndWidth()
		{
			//10
			this._block.content_x += _top;
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setBottomWidth()
		{
			this._block.content_x = _block.content_x + _block.content_inline_progression_dimension - _bottom - _width;
			// The far edge content_x + content_inline_progression_dimension ends _bottom short of
			// its old place. For example, x 0, dimension 6000, bottom 1000 and width 2000 give x
			// 3000, so the far edge lands at 5000.
			this._block.content_inline_progression_dimension = _width;
		}
	}
}
