using ibex4.logical;

namespace ibex4.interfaces
{
 /// <summary>
 /// Describes an inline-level word in the source with its offsets.
 /// The offsets are from the inline-level property list.
 /// </summary>
 internal interface ITextObject
 {
  /// <summary>
  /// The flag asks for the position even when placement is deferred.
  /// </summary>
  float getSourceWordX(bool ignore_deferred_flag);

  float getSourceWordY(bool ignore_deferred_flag);

  float getSourceAreaWidthMps();

  float getSourceAreaHeightMps();

  float getCachedFontSize();

  float getBaselineShift();

  /// <summary>
  /// Detaches source words from their pages.
  /// </summary>
  void disconnectSourceWordsFromParentPages();

 }
}
