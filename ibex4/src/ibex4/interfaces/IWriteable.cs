using ibex4.renderer;

namespace ibex4.interfaces {
  ///<summary>
  ///<para>Implementing this basically means you're doing some PDF type
  ///stuff, such s writing content.</para>
  ///</summary>
  interface IWriteable {

    /// <summary>
    /// Emits this object's PDF content using the rendering context.
    /// </summary>
    void writeAsPDF(RenderingContext rc);
  }
}
