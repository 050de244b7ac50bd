/*
 * Models the svg element, which may hold children and can be flagged as the root of the tree
 * through setIsRoot. It adds lazily created outer width and height properties beside the base
 * node's own, and the base node uses this type for its viewBox fallback and as a viewport
 * boundary.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.svg.properties;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.svg.nodes {
/* This is more or less the <svg> root top element
*/
    internal class SvgNode : Node {
      OuterWidthProperty _outer_width;
      OuterHeightProperty _outer_height;
      bool _is_root;
    
      public bool getIsRoot() {
          return _is_root;
      }
  
      public void setIsRoot(bool arg) {
          _is_root = arg;
      }

      public override bool getSupportsChildren() {
          return true;
      }

      /// <summary>
      /// Created on first call and cached, then read as a float; the outer height getter works the
      /// same way.
      /// </summary>
      public float getOuterWidthMps() {
          if (_outer_width == null) {
              _outer_width = new OuterWidthProperty(this);
          }
          return _outer_width.getFloat();
      }
  
      public float getOuterHeightMps() {
          if (_outer_height == null) {
              _outer_height = new OuterHeightProperty(this);
          }
          return _outer_height.getFloat();
      }
  
      public override string getTypeName() {
          return ("svg");
      }
    }
}
