using ibex4.logical;
using ibex4.renderer;

namespace ibex4.interfaces {
  ///<summary>
  /// Font factories are responsible for making
  /// ILogicalFont wrappers from FOs, and for loading actual truetype
  /// font files into new font wrappers.
  ///</summary>
  interface IFontFactory {
    ///<summary>
    /// Construct a new FontWrapper from supplied FO and RenderingContext
    ///</summary>
    ILogicalFont getFont(ObjectWithAttributes source);

    ///<summary>
    /// Construct a new FontWrapper from supplied details
    ///</summary>
    void makeTTFont(RenderingContext rc, string name, string filename, bool unicode, string windowsName);
  }
}
