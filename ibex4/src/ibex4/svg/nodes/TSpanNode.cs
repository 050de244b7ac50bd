/*
 * Models text-holding span nodes: text is appended into a buffer and later normalised, while
 * setters store a computed length and insertion point that the node only holds.
 * removeLeadingSpaces and removeConsecutiveSpaces rewrite the buffer, and the latter carries a
 * previous-was-space flag in and out so whitespace collapsing can continue across several spans in
 * order. TRefNode reuses all of this under the "tref" name.
 */
using System.Text;
using ibex4.collections;
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.svg.properties;
using ibex4.renderer;
using ibex4.fonts;
using ibex4.utils.helpers;
using ibex4.logging;


namespace ibex4.svg.nodes {
    internal class TSpanNode : Node {
      StringBuilder _buffer = new StringBuilder();
      /// <summary>
      /// Set from outside and never computed or checked here; the insertion point stays null until
      /// setCalculatedInsertionPoint runs.
      /// </summary>
      float _length_mps;
      SvgPoint _insertio_point;

      public bool empty() {
          return _buffer == null || _buffer.Length == 0;
      }

      public void setCalculatedLengthMps(float arg) {
          _length_mps = arg;
      }

      public float getCalculatedLengthMps() {
          return _length_mps;
      }


      public void setCalculatedInsertionPoint(float text_insert_point_x, float text_insert_point_y) {
          _insertio_point = new SvgPoint(text_insert_point_x, text_insert_point_y);
      }

      public SvgPoint getInsertionPoint() {
          return _insertio_point;
      }

      public void append(string str) {
          _buffer.Append(str);
      }

      public string getBuffer() {
          return _buffer.ToString();
      }


      /*
       * Removes all the leading spaces and returns true if its all space characters
       */
      public bool removeLeadingSpaces() {
          if (_buffer == null) {
              return true;
          }
          
          // An empty or all-whitespace buffer ends up empty and returns true: "  " gives "" and
          // true, while "  ab" gives "ab" and false.
          while (_buffer.Length > 0) {
              char c = (char)_buffer[0];
              if (CharHelper.IsWhiteSpace(c)) {
                  _buffer.Remove(0, 1);
              } else {
                  return false;
              }
          }
          return true;
      }


     /* Removes consecutive spaces..
      * Consecutive 
      * ....aaaaaaaaaa<zipcode> </zipcode><\nt>hhhhhhh
      * -->
      * ....aaaaaaaaaa<zipcode>hhhhhh
      * */
      public bool removeConsecutiveSpaces(bool previous_was_space) {
          // An empty buffer returns the incoming flag unchanged, so the state passes through empty
          // spans.
          if (empty()) {
              return previous_was_space;
          }
  
          StringBuilder buffer = new StringBuilder();
          for(int k=0; k<_buffer.Length; k++) {
              char c = (char)_buffer[k];
              if (CharHelper.IsWhiteSpace(c)) {
                  // Only the first whitespace character of each run is kept as written, not turned
                  // into a space, and a run continuing from the previous span is dropped: "a  \tb"
                  // becomes "a b" with false returned, and "  x" with the flag true becomes "x".
                  if (!previous_was_space) {
                      buffer.Append(c);    
                      previous_was_space = true;
                  }
              } else {
                  previous_was_space = false;
                  buffer.Append(c);
              }
          }
          // The buffer is replaced by the new StringBuilder rather than edited in place.
          _buffer = buffer;
          return previous_was_space;
      }

      public override string getTypeName() {
          return ("tspan");
      }
    }

    internal class TRefNode : TSpanNode {

      public override string getTypeName()  {
          return "tref";
      }
    }

} // end of namespace
