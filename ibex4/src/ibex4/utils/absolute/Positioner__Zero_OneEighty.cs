/*
 * Adjusts _block's content box in the unrotated arrangement: left moves content_x and top
 * decreases content_y, each trimming its dimension, right and bottom only trim, and explicit sizes
 * overwrite the dimension; one_eighty goes to the base.
 */
namespace ibex4.utils.absolute
{
 internal class Positioner__Zero_OneEighty : Positioner, IAreasAreParallel
 {

  public Positioner__Zero_OneEighty() : base(ibex4.constants.eReferenceOrientation.one_eighty)
  {
  }

  // Interface Methods
  public void setTop()
  {
   _block.content_y -= _top;
   _block.content_block_p_d -= _top;
  }

  public void setBottom()
  {
   _block.content_block_p_d -= _bottom;
  }

  public void setLeft()
  {
   _block.content_x += _left;
   _block.content_inline_progression_dimension -= _left;
  }

  public void setRight()
  {
   _block.content_inline_progression_dimension -= _right;
  }

  public void setWidth()
  {
   _block.content_inline_progression_dimension = _width;
  }

  public void setLeftAndWidth()
  {
   _block.content_x += _left;
   _block.content_inline_progression_dimension = _width;
  }

  public void setRightAndWidth()
  {
   // Places the box to end right units short of content_x + ipd: x 100, ipd 300, right 20, width
   // 100 gives x 280.
   _block.content_x = _block.content_x + _block.content_inline_progression_dimension - _right - _width;
   _block.content_inline_progression_dimension = _width;
  }

  public void setTopAndBottom()
  {
   _block.content_y -= _top;
   _block.content_block_p_d -= _top;
   _block.content_block_p_d -= _bottom;
  }

  public void setTopAndHeight()
  {
   _block.content_y -= _top;
   _block.content_block_p_d = _height;
  }

  public void setHeight()
  {
   _block.content_block_p_d = _height;
  }

  public void setBottomHeight()
  {
   // Counts from content_y - bpd: y 500, bpd 300, bottom 20, height 100 gives y 320.
   _block.content_y = _block.content_y - _block.content_block_p_d + _bottom + _height;
   _block.content_block_p_d = _height;
  }
 }
}
