/*
 * Implementers apply left and right offsets to the inline-progression dimension and top and bottom
 * offsets to the block-progression one.
 */
namespace ibex4.utils.absolute
{
 internal interface IAreasAreParallel
 {
  void setLeft();

  void setRight();

  void setWidth();

  void setRightAndWidth();

  void setLeftAndWidth();

  void setTopAndHeight();

  void setHeight();

  void setBottomHeight();

  void setTop();

  void setBottom();
 }
}
