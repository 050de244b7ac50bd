/*
 * Narrows the content box of _block using the inherited positioning values, with
 * eReferenceOrientation.two_seventy given to the base. Top, bottom and width change content_y and
 * content_inline_progression_dimension, while left, right and height change content_x and
 * content_block_p_d. Setting a size reads the old dimension first, and nothing is clamped.
 */
using ibex4.constants;
namespace ibex4.utils.absolute
{
	//--------------------------------------------------------------------
	//Positioner_OneEighty_Ninety
	//this object moved across and down in zero direction and
	//placed on the screen/page at 90
	//in terms of positioning properties:
	//top is to the left, right is down the page
	//width is vertical
	//height is horizontal
	//bottom is up the page
	//left is across the page
	//left-> right, right->bottom,
	//width->height,
	//top->left, bottom->right,
	//height->width
	//--------------------------------------------------------------------
	class Positioner_OneEighty_Ninety : Positioner
		, IAreasAreNotParallel
	{
		public Positioner_OneEighty_Ninety():base(eReferenceOrientation.two_seventy)
		{
		}

		//--------------------------------------------------------------------

		public void setTop()
		{
			//4
			this._block.content_inline_progression_dimension -= _top;
		}

		//--------------------------------------------------------------------

		public void setBottom()
		{
			//5
			this._block.content_y -= _bottom;
			this._block.content_inline_progression_dimension -= _bottom;
		}

		//--------------------------------------------------------------------

		public void setTopAndWidth()
		{
			//6
			this._block.content_y =
				_block.content_y - _block.content_inline_progression_dimension + _width + _top;
			// The low edge content_y − content_inline_progression_dimension moves up by _top. For
			// example, y 10000, dimension 6000, top 1000 and width 2000 give y 7000.
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setWidth()
		{
			//7
			this._block.content_y = _block.content_y - _block.content_inline_progression_dimension + _width;
			// The line above keeps the low edge fixed. For example, y 10000, dimension 6000 and
			// width 2000 give y 6000.
			this._block.content_inline_progression_dimension = _width;
		}

		//--------------------------------------------------------------------

		public void setBottomWidth()
		{
			//8
			this._block.content_y -= _bottom;
			this._block.content_inline_progression_dimension = _width;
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
			//2
			this._block.content_x += _right;
			// Right moves content_x forward and shrinks the height by the same amount, so the far
			// edge content_x + content_block_p_d does not move.
			this._block.content_block_p_d -= _right;
		}

		//--------------------------------------------------------------------

		public void setRightAndHeight()
		{
			//6
			this._block.content_x += _right;
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setHeight()
		{
			//5
			this._block.content_x = _block.content_x + _block.content_block_p_d - _height;
			// The far edge content_x + content_block_p_d stays put. For example, x 0, block_p_d
			// 8000 and height 3000 give x 5000.
			this._block.content_block_p_d = _height;
		}

		//--------------------------------------------------------------------

		public void setLeftAndHeight()
		{
			//5
			this._block.content_x = _block.content_x + _block.content_block_p_d - _left - _height;
			// The far edge ends _left short of its old place. For example, x 0, block_p_d 8000,
			// left 1000 and height 3000 give x 4000, so the far edge lands at 7000.
			this._block.content_block_p_d = _height;
		}
	}
}
