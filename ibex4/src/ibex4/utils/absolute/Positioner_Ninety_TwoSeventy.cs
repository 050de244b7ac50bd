/*
 * Narrows the content box of _block using the inherited positioning values, with
 * eReferenceOrientation.zero given to the base. Top, bottom and width change content_x and
 * content_inline_progression_dimension, while left, right and height change content_y and
 * content_block_p_d. Every method edits the box in place and nothing is clamped.
 */
using ibex4.constants;
namespace ibex4.utils.absolute
{
	class Positioner_Ninety_TwoSeventy : Positioner
		, IAreasAreNotParallel
	{
		public Positioner_Ninety_TwoSeventy():base(eReferenceOrientation.zero)
		{
		}
		//--------------------------------------------------------------------

		public void setTop()
		{
			//1
			this._block.content_x += _top;
			this._block.content_inline_progression_dimension -= _top;
		}

		//--------------------------------------------------------------------

		public void setBottom()
		{
			//6
			this._block.content_inline_progression_dimension -= _bottom;
		}

		//--------------------------------------------------------------------

		public void setLeft()
		{
			//3
			this._block.content_block_p_d -= _left;
		}

		//--------------------------------------------------------------------

		public void setRight()
		{
			//4
			this._block.content_y -= _right;
			this._block.content_block_p_d -= _right;
		}

		//--------------------------------------------------------------------

		public void setRightAndHeight()
		{
			//5
			this._block.content_y -= _right;
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setWidth()
		{
			//7
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setHeight()
		{
			//8
			this._block.content_y = _block.content_y - _block.content_block_p_d + _height;
			// The line above reads the old block_p_d so the low edge content_y − content_block_p_d
			// stays put. For example, y 8000, block_p_d 4000 and height 1000 give y 5000.
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setLeftAndHeight()
		{
			//9
			this._block.content_y = _block.content_y - _block.content_block_p_d + _left + _height;
			// The low edge moves up by _left. For example, y 8000, block_p_d 4000, left 300 and
			// height 1000 give y 5300.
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
			//11
			this._block.content_x = _block.content_x + _block.content_inline_progression_dimension - _bottom - _width;
			// The far edge content_x + content_inline_progression_dimension ends _bottom short of
			// its old place. For example, x 100, dimension 5000, bottom 400 and width 1500 give x
			// 3200.
			this._block.content_inline_progression_dimension = _width;
		}
	}
}
