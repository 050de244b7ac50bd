using ibex4.renderer;
using ibex4.collections;

namespace ibex4.interfaces {
    /// <summary>
    /// are mostly built-in or open type, but can also 
    /// be user-defined font files
    /// </summary>
    interface IPhysicalFont {
        /// <summary>
        /// setNumber assigns the font's number in the output. getNumber returns that assigned
        /// number.
        /// </summary>
        string getUniqueName();
        void setNumber(int n);
        int getNumber();
        GenericList render(RenderingContext rc);
        string getBaseFont();
    }
}
