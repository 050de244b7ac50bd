/*
 * Adjusts _block's content box with the axes swapped: top and bottom offsets change content_y and
 * the inline-progression dimension, left and right change content_x and the block-progression
 * dimension; orientation ninety goes to the Positioner base.
 */
namespace ibex4.utils.absolute
{
 internal class Positioner_OneEighty_TwoSeventy : Positioner, IAreasAreNotParallel
 {

  public Positioner_OneEighty_TwoSeventy() : base(ibex4.constants.eReferenceOrientation.ninety)
  {
  }

  // Interface Methods
  public void setTop()
  {
   _block.content_inline_progression_dimension -= _top;
  }

  public void setBottom()
  {
   _block.content_y -= _bottom;
   _block.content_inline_progression_dimension -= _bottom;
  }

  public void setLeft()
  {
   _block.content_block_p_d -= _left;
  }

  public void setRight()
  {
   _block.content_x += _right;
   _block.content_block_p_d -= _right;
  }

  public void setRightAndHeight()
  {
   _block.content_x += _right;
   _block.content_block_p_d = _height;
  }

  public void setHeight()
  {
   _block.content_x = _block.content_x + _block.content_block_p_d - _right - _height;
   _block.content_block_p_d = _height;
  }

  public void setLeftAndHeight()
  {
   // Measures back from content_x + bpd: x 100, bpd 300, left 20, height 100 gives x 280.
   _block.content_x = _block.content_x + _block.content_block_p_d - _left - _height;
   _block.content_block_p_d = _height;
  }

  public void setWidth()
  {
   // Keeps content_y - ipd as the reference: y 500, ipd 300, width 100 gives y 300.
   _block.content_y = _block.content_y - _block.content_inline_progression_dimension + _width;
   _block.content_inline_progression_dimension = _width;
  }

  public void setTopAndWidth()
  {
   _block.content_y = _block.content_y - _block.content_inline_progression_dimension + _width + _top;
   _block.content_inline_progression_dimension = _width;
  }

  public void setBottomWidth()
  {
   _block.content_y -= _bottom;
   _block.content_inline_progression_dimension = _width;
  }

 }
}
