/*
 * Implementers apply left and right offsets to the block-progression dimension and top and bottom
 * offsets to the inline one.
 */
namespace ibex4.utils.absolute
{

 internal interface IAreasAreNotParallel
 {
  void setLeft();

  void setRight();

  void setWidth();

  void setRightAndHeight();

  void setLeftAndHeight();

  void setTopAndWidth();

  void setHeight();

  void setBottomWidth();

  void setTop();

  void setBottom();
 }

}
