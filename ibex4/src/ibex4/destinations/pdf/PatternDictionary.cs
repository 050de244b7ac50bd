/*
 * A PDF dictionary that starts with object number 0. It holds a Name built once from the
 * constructor's string, which getName returns unchanged.
 */
using ibex4;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf;

namespace ibex4.destinations.pdf {
    internal class PatternDictionary : PDFDictionary {
        private Name _name;

        public PatternDictionary(string name) : base(0)
        {
            this._name = new Name(name);
        }

        public Name getName()
        {
            return this._name;
        }

    }
}
