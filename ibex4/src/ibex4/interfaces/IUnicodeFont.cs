/*
 * Maps a letter to its code in the font, and subsets the font using an object numberer.
 */
using ibex4.destinations.pdf;
using ibex4.formattingobjects.inline;

namespace ibex4.interfaces {
    interface IUnicodeFont {
        int translate(Letter letter);
        void subset(ibex4.destinations.pdf.ObjectNumberer on);
    }
}
