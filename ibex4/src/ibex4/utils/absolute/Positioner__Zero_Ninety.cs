/*
 * Updates _block's content box so top and bottom offsets act on content_y and the
 * inline-progression dimension and left and right on content_x and the block-progression
 * dimension; ninety is passed to the Positioner base.
 */
namespace ibex4.utils.absolute
{
 internal class Positioner__Zero_Ninety : Positioner, IAreasAreNotParallel
 {

  public Positioner__Zero_Ninety() : base(ibex4.constants.eReferenceOrientation.ninety)
  {
  }

  // Interface Methods
  public void setTop()
  {
   _block.content_y -= _top;
   _block.content_inline_progression_dimension -= _top;
  }

  public void setBottom()
  {
   _block.content_inline_progression_dimension -= _bottom;
  }

  public void setLeft()
  {
   _block.content_x += _left;
   _block.content_block_p_d -= _left;
  }

  public void setRight()
  {
   _block.content_block_p_d -= _right;
  }

  public void setRightAndHeight()
  {
   // Measures back from content_x + bpd: x 100, bpd 300, right 20, height 100 gives x 280.
   _block.content_x = _block.content_x + _block.content_block_p_d - _right - _height;
   _block.content_block_p_d = _height;
  }

  public void setWidth()
  {
   _block.content_inline_progression_dimension = _width;
  }

  public void setHeight()
  {
   _block.content_block_p_d = _height;
  }

  public void setLeftAndHeight()
  {
   _block.content_x += _left;
   _block.content_block_p_d -= _left;
   _block.content_block_p_d = _height;
  }

  public void setTopAndWidth()
  {
   _block.content_y -= _top;
   _block.content_inline_progression_dimension = _width;
  }

  public void setBottomWidth()
  {
   // Counts from content_y - ipd: y 500, ipd 300, bottom 20, width 100 gives y 320.
   _block.content_y = _block.content_y - _block.content_inline_progression_dimension + _bottom + _width;
   _block.content_inline_progression_dimension = _width;
  }

 }
}
