/*
 * Places _block's content box with top and bottom offsets applied to content_x and the
 * inline-progression dimension, and left and right to content_y and the block-progression
 * dimension; the Positioner base receives zero.
 */
namespace ibex4.utils.absolute
{
 internal class Positioner_TwoSeventy_Then_Ninety : Positioner, IAreasAreNotParallel
 {

  public Positioner_TwoSeventy_Then_Ninety() : base(ibex4.constants.eReferenceOrientation.zero)
  {
  }

  // Interface Methods
  public void setTop()
  {
   _block.content_inline_progression_dimension -= _top;
  }

  public void setBottom()
  {
   _block.content_x += _bottom;
   _block.content_inline_progression_dimension -= _bottom;
  }

  public void setLeft()
  {
   _block.content_y -= _left;
   _block.content_block_p_d -= _left;
  }

  public void setRight()
  {
   _block.content_block_p_d -= _right;
  }

  public void setRightAndHeight()
  {
   // Counts from content_y - bpd: y 500, bpd 300, right 20, height 100 gives y 320.
   _block.content_y = _block.content_y - _block.content_block_p_d + _right + _height;
   _block.content_block_p_d = _height;
  }

  public void setWidth()
  {
   // Keeps content_x + ipd fixed: x 100, ipd 300, width 100 gives x 300.
   _block.content_x = _block.content_x + _block.content_inline_progression_dimension - _width;
   _block.content_inline_progression_dimension = _width;
  }

  public void setHeight()
  {
   // Only the size changes; content_y stays where it is, unlike setRightAndHeight.
   _block.content_block_p_d = _height;
  }

  public void setLeftAndHeight()
  {
   _block.content_y -= _left;
   _block.content_block_p_d = _height;
  }

  public void setTopAndWidth()
  {
   _block.content_x = _block.content_x + _block.content_inline_progression_dimension - _top - _width;
   _block.content_inline_progression_dimension = _width;
  }

  public void setBottomWidth()
  {
   _block.content_x += _bottom;
   _block.content_inline_progression_dimension = _width;
  }

 }
}
