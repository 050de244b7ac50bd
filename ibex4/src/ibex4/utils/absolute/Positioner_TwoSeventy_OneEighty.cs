/*
 * Fits _block's content box for a parallel case where left and right offsets move content_y and
 * trim the inline-progression dimension, while top and bottom move content_x and trim the
 * block-progression one; the base gets ninety.
 */
namespace ibex4.utils.absolute
{
 internal class Positioner_TwoSeventy_OneEighty : Positioner, IAreasAreParallel
 {

  public Positioner_TwoSeventy_OneEighty() : base(ibex4.constants.eReferenceOrientation.ninety)
  {
  }

  // Interface Methods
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
   _block.content_inline_progression_dimension = _width;
  }

  public void setLeftAndWidth()
  {
   _block.content_y -= _left;
   _block.content_inline_progression_dimension = _width;
  }

  public void setRightAndWidth()
  {
   _block.content_y = _block.content_y - _block.content_inline_progression_dimension + _right + _width;
   _block.content_inline_progression_dimension = _width;
  }

  public void setTop()
  {
   _block.content_block_p_d -= _top;
  }

  public void setBottom()
  {
   _block.content_x += _bottom;
   _block.content_block_p_d -= _bottom;
  }

  public void setTopAndBottom()
  {
   // Both steps only subtract, so the order of the two calls does not change the result.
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
   _block.content_x = _block.content_x + _block.content_block_p_d - _height;
   _block.content_block_p_d = _height;
  }

  public void setBottomHeight()
  {
   _block.content_x += _bottom;
   _block.content_block_p_d = _height;
  }
 }
}
