/*
 * Sets _block's content box for a parallel pair whose left and right offsets go to content_y and
 * the inline dimension and whose top and bottom go to content_x and the block dimension;
 * two_seventy is handed to the base.
 */
namespace ibex4.utils.absolute
{
 internal class Positioner_TwoSeventy__Zero : Positioner, IAreasAreParallel
 {

  public Positioner_TwoSeventy__Zero() : base(ibex4.constants.eReferenceOrientation.two_seventy)
  {
  }

  // Interface Methods
  public void setTop()
  {
   _block.content_block_p_d -= _top;
  }

  public void setBottom()
  {
   _block.content_x += _bottom;
   _block.content_block_p_d -= _bottom;
  }

  public void setLeft()
  {
   _block.content_y -= _left;
   _block.content_inline_progression_dimension -= _left;
  }

  public void setRight()
  {
   _block.content_inline_progression_dimension -= _right;
  }

  public void setWidth()
  {
   // Keeps content_y - ipd as the reference: y 500, ipd 300, width 100 gives y 300.
   _block.content_y = _block.content_y - _block.content_inline_progression_dimension + _width;
   _block.content_inline_progression_dimension = _width;
  }

  public void setLeftAndWidth()
  {
   _block.content_y -= _left;
   _block.content_inline_progression_dimension = _width;
  }

  public void setRightAndWidth()
  {
   // y 500, ipd 300, right 20, width 100 gives y 320.
   _block.content_y = _block.content_y - _block.content_inline_progression_dimension + _right + _width;
   _block.content_inline_progression_dimension = _width;
  }

  public void setTopAndBottom()
  {
   setTop();
   setBottom();
  }

  public void setTopAndHeight()
  {
   // Measured back from content_x + bpd: x 100, bpd 300, top 20, height 100 gives x 280.
   _block.content_x = _block.content_x + _block.content_block_p_d - _top - _height;
   _block.content_block_p_d = _height;
  }

  public void setHeight()
  {
   _block.content_block_p_d = _height;
  }

  public void setBottomHeight()
  {
   // Example: x 100, bpd 300, bottom 20, height 100 gives x 120.
   _block.content_x += _bottom;
   _block.content_block_p_d = _height;
  }
 }
}
