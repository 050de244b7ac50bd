/*
 * Holds fields of a TrueType post table; any nonzero fixedPitch value makes isFixedPitch report
 * true.
 */
namespace ibex4.fonts.truetype.tables {


    // http://developer.apple.com/textfonts/TTRefMan/RM06/Chap6post.html

    internal class PostTable
    {
        public double italicAngle;
        public long fixedPitch;
        public short underlinePosition;
        public short underlineThickness;

       public bool isFixedPitch()
       { return (fixedPitch != 0); }
    }
}
