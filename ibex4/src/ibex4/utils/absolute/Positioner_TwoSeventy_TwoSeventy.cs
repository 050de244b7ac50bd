/*
 * Carries out the same content-box arithmetic as Positioner_TwoSeventy_Then_Ninety, setter for
 * setter, on _block: top and bottom against content_x and the inline dimension, left and right
 * against content_y and the block dimension; only the base orientation differs, one_eighty here.
 */
namespace ibex4.utils.absolute
{
 internal class Positioner_TwoSeventy_TwoSeventy : Positioner, IAreasAreNotParallel
 {

  public Positioner_TwoSeventy_TwoSeventy() : base(ibex4.constants.eReferenceOrientation.one_eighty)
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
   _block.content_x = _block.content_x + _block.content_inline_progression_dimension - _width;
   _block.content_inline_progression_dimension = _width;
  }

  public void setHeight()
  {
   _block.content_block_p_d = _height;
  }

  public void setLeftAndHeight()
  {
   // Moves content_y by left but, unlike setLeft, replaces the block dimension with _height
   // instead of trimming it.
   _block.content_y -= _left;
   _block.content_block_p_d = _height;
  }

  public void setTopAndWidth()
  {
   // The inline progression dimension feeds x; example: x 100, ipd 300, top 20, width 100
   // gives x 280.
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
