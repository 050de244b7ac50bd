/*
 * Rewrites the content rectangle of the base class's _block from the offsets and sizes held in the
 * Positioner fields: left and right act on content_x and the inline-progression dimension, top and
 * bottom on content_y and the block-progression dimension, and the base receives orientation zero.
 */
namespace ibex4.utils.absolute
{
 internal class Positioner_OneEighty_OneEighty : Positioner, IAreasAreParallel
 {

  public Positioner_OneEighty_OneEighty() : base(ibex4.constants.eReferenceOrientation.zero)
  {
  }

  // Interface Methods
  public void setTop()
  {
   _block.content_block_p_d -= _top;
  }

  public void setBottom()
  {
   // Unlike setTop, bottom also decreases content_y as well as shrinking the block-progression
   // dimension.
   _block.content_y -= _bottom;
   _block.content_block_p_d -= _bottom;
  }

  public void setTopAndBottom()
  {
   _block.content_y -= _bottom;
   _block.content_block_p_d -= _bottom;
   _block.content_block_p_d -= _top;
  }

  public void setTopAndHeight()
  {
   // Measures from content_y minus the old bpd: y 500, bpd 300, top 20, height 100 gives y 320.
   _block.content_y = _block.content_y - _block.content_block_p_d + _top + _height;
   _block.content_block_p_d = _height;
  }

  public void setHeight()
  {
   _block.content_y = _block.content_y - _block.content_block_p_d + _height;
   _block.content_block_p_d = _height;
  }

  public void setBottomHeight()
  {
   _block.content_y -= _bottom;
   _block.content_block_p_d = _height;
  }

  public void setLeft()
  {
   _block.content_inline_progression_dimension -= _left;
  }

  public void setRight()
  {
   _block.content_x += _right;
   _block.content_inline_progression_dimension -= _right;
  }

  public void setWidth()
  {
   _block.content_x = _block.content_x + _block.content_inline_progression_dimension - _width;
   _block.content_inline_progression_dimension = _width;
  }

  public void setLeftAndWidth()
  {
   _block.content_x = _block.content_x + _block.content_inline_progression_dimension - _left - _width;
   _block.content_inline_progression_dimension = _width;
  }

  public void setRightAndWidth()
  {
   _block.content_x += _right;
   _block.content_inline_progression_dimension = _width;
  }
 }
}
