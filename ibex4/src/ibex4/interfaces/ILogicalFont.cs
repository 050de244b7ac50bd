/*
 * The writable side of a logical font: it sets names, the written flag and subsetting permission.
 */
namespace ibex4.interfaces {
    interface ILogicalFont : ILogicalFontRO {
        void setUniqueName(string s);
        void setWritten(bool b);
        void setWindowsName(string name);
        void canSubset(bool value);
        bool getShouldSubset();
    }
}
