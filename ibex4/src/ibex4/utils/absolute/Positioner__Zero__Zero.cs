/*
 * Every setter has the same body as in Positioner__Zero_OneEighty, applied to _block: left and top
 * move content_x and content_y, all four offsets trim their dimension, and sizes replace it; the
 * base is given zero.
 */
namespace ibex4.utils.absolute
{
 internal class Positioner__Zero__Zero : Positioner, IAreasAreParallel
 {

  public Positioner__Zero__Zero() : base(ibex4.constants.eReferenceOrientation.zero)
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
   _block.content_x = _block.content_x + _block.content_inline_progression_dimension - _right - _width;
   _block.content_inline_progression_dimension = _width;
  }

  public void setTopAndBottom()
  {
   // Applies top then bottom in one call, decreasing content_y only by top: y 500, bpd 300, top
   // 20, bottom 30 gives y 480, bpd 250.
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
