/*
 * Forms the abstract base of the SVG node tree: each node holds a string attribute map, an ordered
 * child list and a parent link, while subclasses name their element and opt in to transforms and
 * children. Typed values such as width, opacity or transform are wrapped in property objects bound
 * to this node, created on the first getter call and reused afterwards. String lookups resolve a
 * literal "inherit" through the parent chain, and the inherited getters also climb when an
 * attribute is absent. Attributes come from direct setting, from merging a prepared map, or from
 * CSS and the style attribute, where a value already present wins. The viewBox and viewport
 * rectangles are computed once, with viewport percentages taken from the nearest svg or symbol
 * ancestor.
 */
using System;
using ibex4;
using ibex4.collections;
using ibex4.logging;
using ibex4.renderer;
using ibex4.svg;
using ibex4.svg.properties;
using ibex4.utils.helpers;

namespace ibex4.svg.nodes {
  internal abstract class Node {
      /// <summary>
      /// Attribute name to string value; the readers below treat a null map as empty, and the
      /// setters recreate it when null.
      /// </summary>
      GenericMap _attributes = new GenericMap();
      /// <summary>
      /// Children in insertion order; addChild appends here and links the child back to this node.
      /// </summary>
      GenericList _children =  new GenericList();
      /// <summary>
      /// Set by the first call to expandStyleAttributeIfNotDone so the style attribute is parsed at
      /// most once per node.
      /// </summary>
      bool _style_attribute_expanded;
      /// <summary>
      /// getViewport reads the inner userspace width and height from this unconditionally, so
      /// setAttributesAndInfo must have supplied it before the viewport is first requested.
      /// </summary>
      SvgInfo _info;
      Node _parent;
      /// <summary>
      /// The property fields from here on stay null until their getter first runs; after that the
      /// same object is returned on every call.
      /// </summary>
      WidthProperty _width;
      HeightProperty _height;
      XProperty _x;
      YProperty _y;
      CYProperty _cy;
      CXProperty _cx;
      RProperty _r;
      FontFamilyProperty _font_family;
      FontStyleProperty _font_style ;
      FontWeightProperty  _font_weight;
      FontSizeProperty _font_size;
      TextDecorationProperty _text_decoration;
      OrientProperty _orient;
      NumericProperty _refX ;
      NumericProperty _refY ;
      NumericProperty _x1 ;
      NumericProperty _x2;
      NumericProperty _rx ;
      NumericProperty _ry ;
      NumericProperty _y1 ;
      NumericProperty _y2 ;
      NumericProperty _fx;
      NumericProperty _fy;
      PreserveAspectRatioProperty _preserve_aspect_ratio;
      /// <summary>
      /// Both rectangles are cached once computed; getViewBox and getViewport never rebuild them,
      /// even if attributes change later.
      /// </summary>
      SvgViewbox _viewbox; 
      SvgRect _viewport;
      TransformProperty _transform; 
      GradientTransformProperty _gradient_transform; 
      ClipProperty _clip; 
      ClipPathProperty _clip_path; 
      StrokeWidthProperty _stroke_width; 
      ZIndexProperty _z_index; 
      NumericProperty _opacity;
      NumericProperty _offset;
      FillOpacityProperty _fill_opacity; 
      StrokeOpacityProperty _stroke_opacity; 
      NumericProperty _marker_width;
      NumericProperty _marker_height;
      MarkerEndProperty _marker_end;
      MarkerMidProperty _marker_mid;
      MarkerStartProperty _marker_start;
      NumericProperty _dx;
      NumericProperty _dy;
      StrokeDashArrayProperty _stroke_dash_array; 
      StrokeLineCapProperty _stroke_line_cap; 
      StrokeLineJoinProperty _stroke_line_join; 
      StrokeMiterLimitProperty _stroke_miter_limit;
  
      /// <summary>
      /// Each subclass returns its SVG element name, such as "g" or "tspan".
      /// </summary>
      public abstract string getTypeName();
  
      public Node getParentNode() {
          return _parent;
          
      }
  
      /// <summary>
      /// Empty hook in the base; subclasses may override it to do extra work.
      /// </summary>
      public virtual void finialise() {
      }
  
  
      /// <summary>
      /// Stores a CSS-derived value only when the name is not already present, so explicit
      /// attributes keep priority: with fill="red" already set, a CSS fill of blue is ignored. If
      /// the map was null it is recreated and the value stored without that check.
      /// </summary>
      public void setAttributeFromCss(string name, string value) {
          if (_attributes == null) {
              _attributes = new GenericMap();
          } else {
              if (_attributes.ContainsKey(name)) {
                  return;
              }
          }          
        _attributes.setStringString(name, value);
      }
  
      /// <summary>
      /// Unlike setAttributeFromCss, this always overwrites any existing value for the name.
      /// </summary>
      public void setAttribute(string name, string value) {
          if (_attributes == null) {
              _attributes = new GenericMap();
          }
          _attributes.setStringString(name, value);
      }
  
  
      /* Used for situation where the node has already been fully defined however we still need
       * to update the information and assign some attributes to it.
       * For example when we combine css style definations with style attributes, in these cases
       * most of the time during SVGReader initialisation the node has already been created
       * completely with information and attributes and its just at this point that style definations
       * are being merged
       */
      public void setAttributesAndInfo(SvgInfo info, GenericMap attribs) {
          _info = info;
          // The info is assigned before this check, so a null map still updates it.
          if (attribs == null) {
              return;
          }
          //copy over
          string key;
          string val;
          // Entries in attribs overwrite existing attributes with the same name; keys and values
          // are cast to string, so any other type throws InvalidCastException.
          foreach(System.Collections.DictionaryEntry de in attribs) {
              key = (string)de.Key;
              val = (string)de.Value;
              _attributes.setStringString(key, val);
          }
      }
  
      /// <summary>
      /// A null child is ignored; otherwise the parent link set here is what getString and the
      /// inherited getters follow upward.
      /// </summary>
      public void addChild(Node child) {
          if (child == null) {
              return;
          }
          _children.push_back(child);
          child.setParent(this);
      }
  
      public void setParent(Node other) {
          _parent = other;
      }
  
      /// <summary>
      /// The search starts at this node's parent, so an svg or symbol element is never its own
      /// viewport element. Returns null if no ancestor qualifies.
      /// </summary>
      public Node getParentViewportElement() {
         // Walks upward through _parent, so the nearest svg or symbol ancestor wins over any outer
         // one.
         for(Node n = _parent; n != null; n = n._parent)    {
             if ((n is SvgNode) || (n is SymbolNode)) {
                return n;
             }
         }
         return null;
      }    
      
      /// <summary>
      /// Returns the list field itself, not a copy, so items added through it bypass setParent.
      /// </summary>
      public GenericList getChildren() {
          return _children;
      }
  
      /// <summary>
      /// Same lazy pattern as the other property getters: build the property bound to this node on
      /// first call, then return the cached instance.
      /// </summary>
      public TransformProperty getTransformProperty() {
          if (_transform == null) {
              _transform = new TransformProperty(this);
          }
          return _transform;
      }
  
  
      public GradientTransformProperty getGradientTransformProperty() {
          if (_gradient_transform == null) {
              _gradient_transform = new GradientTransformProperty(this);
          }
          return _gradient_transform;
      }
  
      public FontSizeProperty getFontSize() {
          if (_font_size == null) {
            _font_size = new FontSizeProperty(this);
          }
          return _font_size;
      }
  
      public FontFamilyProperty getFontFamily() {
          if (_font_family == null) {
            _font_family = new FontFamilyProperty(this);
          }
          return _font_family;
      }
  
      public FontStyleProperty getFontStyle() {
          if (_font_style == null) {
            _font_style = new FontStyleProperty(this);
          }
          return _font_style;
      }
  
      public TextDecorationProperty getTextDecoration() {
          if (_text_decoration == null) {
              _text_decoration = new TextDecorationProperty(this);
          }
          return _text_decoration;
      }
  
      public FontWeightProperty getFontWeight() {
          if (_font_weight == null) {
            _font_weight = new FontWeightProperty(this);
          }
          return _font_weight;
      }
  
      public NumericProperty getOpacity() {
          if (_opacity == null) {
            // Opacity defaults to 1, and clamp(0,1) is applied once when the property is created.
            _opacity = new NumericProperty("opacity", this, 1.0f);
            _opacity.clamp(0,1);
          }
          return _opacity;
      }
  
      public NumericProperty getOffset() {
          if (_offset == null) {
            _offset = new NumericProperty("offset", this, 0.0f);
            // A percentage is scaled down before clamping: if getFloat yields 50 for "50%", the
            // stored value becomes 0.5.
            if (StringHelper.endsWidth(_offset.getSpecified(), "%")) {
                _offset.setFloat(_offset.getFloat() / 100.0f);
            }
            _offset.clamp(0,1);
          }
          return _offset;
      }
  
      public FillOpacityProperty getFillOpacity() {
          if (_fill_opacity == null) {
            _fill_opacity = new FillOpacityProperty(this); 
            // Fill and stroke opacity are clamped to 0..1 once, at creation, like opacity.
            _fill_opacity.clamp(0,1);
          }
          return _fill_opacity;
      }
  
      public StrokeOpacityProperty getStrokeOpacity() {
          if (_stroke_opacity == null) {
            _stroke_opacity = new StrokeOpacityProperty(this); 
            _stroke_opacity.clamp(0,1);
          }
          return _stroke_opacity;
      }
  
      public ClipProperty getClipProperty() {
          if (_clip == null) {
            _clip = new ClipProperty(this);
          }
          return _clip;
      }
  
      public ClipPathProperty getClipPathProperty() {
          if (_clip_path == null) {
            _clip_path = new ClipPathProperty(this);
          }
          return _clip_path;
      }
  
      public OrientProperty getOrientProperty() {
          if (_orient == null) {
              _orient = new OrientProperty(this);
          }
          return _orient;
      }
      
      /// <summary>
      /// A missing attribute reads as the empty string.
      /// </summary>
      public string getString(string property_name) {
        return getString(property_name, "");
      }
  
      /// <summary>
      /// Returns deflt when the map is null or lacks the name; a name missing here is not looked up
      /// in the parent.
      /// </summary>
      public string getString(string property_name, string deflt) {
          if (_attributes == null) {
            return deflt;    
          }
  
          if (!_attributes.ContainsKey(property_name)) {
            return deflt;
          }
  
          string val = _attributes.getString(property_name);
          // A stored "inherit" asks the parent with the same default, recursively, so a chain of
          // inherit values ends at the first ancestor holding a concrete value, or at deflt at the
          // root.
          if ("inherit".Equals(val)) {
              if (_parent != null) {
                  return _parent.getString(property_name, deflt);
              }
              return deflt;
          }
          
          return val;
      }
  
      public float getWidth() {
          if (_width == null) {
              _width = new WidthProperty(this);
          }
          return _width.getFloat();
      }
  
  
      public StrokeDashArrayProperty getStrokeDashArrayProperty() {
          if (_stroke_dash_array == null) {
              _stroke_dash_array = new StrokeDashArrayProperty(this);
          }
          return _stroke_dash_array;
      }
  
      public StrokeLineCapProperty getStrokeLineCapProperty() {
          if (_stroke_line_cap == null) {
              _stroke_line_cap = new StrokeLineCapProperty(this);
          }
          return _stroke_line_cap;
      }
  
      public StrokeLineJoinProperty getStrokeLineJoinProperty() {
          if (_stroke_line_join == null) {
            _stroke_line_join = new StrokeLineJoinProperty(this);
          }
          return _stroke_line_join;
      }
  
      /// <summary>
      /// Returns the miter limit as a float read from the cached property, not the property object.
      /// </summary>
      public float getStrokeMiterLimitProperty() {
          if (_stroke_miter_limit == null) {
              _stroke_miter_limit = new StrokeMiterLimitProperty(this);
          }
          return _stroke_miter_limit.getFloat();
      }
  
      public float getStrokeWidth() {
          if (_stroke_width == null) {
            _stroke_width = new StrokeWidthProperty(this);
          }
          return _stroke_width.getFloat();
      }
  
      public float getHeight() {
          if (_height == null) {
            _height = new HeightProperty(this);
          }
          return _height.getFloat();
      }
  
      public PreserveAspectRatioProperty getPreserveAspectRatioProperty() {
          if (_preserve_aspect_ratio == null) {
              _preserve_aspect_ratio = new PreserveAspectRatioProperty(this);
          }
          return _preserve_aspect_ratio;
      }
  
      public float getX() {
          if (_x == null) {
              _x = new XProperty(this);
          }
          return _x.getFloat();
      }
  
      public SvgInfo getInfo() {
          return _info;
      }
  
      public float getCX() {
          if (_cx == null) {
              _cx = new CXProperty(this);
          }
          return _cx.getFloat();
      }
  
      public float getCY() {
          if (_cy == null) {
              _cy = new CYProperty(this);
          }
          return _cy.getFloat();
      }
  
      /// <summary>
      /// Returns the property object itself rather than a float, so callers decide how to read the
      /// radius.
      /// </summary>
      public RProperty getR() {
          if (_r == null) {
              _r = new RProperty(this);
          }
          return _r;
      }
  
      /// <summary>
      /// rx and ry default to 0 when their attributes are absent.
      /// </summary>
      public float getRX() {
          if (_rx == null) {
              _rx = new NumericProperty("rx", this, 0f);
          }
          return _rx.getFloat();
      }
  
      public float getRY() {
          if (_ry == null) {
              _ry = new NumericProperty("ry", this, 0f);
          }
          return _ry.getFloat();
      }
  
      /// <summary>
      /// Line endpoint coordinates default to 0; LineNode builds its marker points and angles from
      /// these four getters.
      /// </summary>
      public float getX1() {
          if (_x1 == null) {
              _x1 = new NumericProperty("x1", this, 0.0f);
          }
          return _x1.getFloat();
      }
  
      /// <summary>
      /// Marker reference point coordinates default to 0.
      /// </summary>
      public float getRefY() {
          if (_refY== null) {
              _refY = new NumericProperty("refY", this, 0.0f);
          }
          return _refY.getFloat();
      }
  
      public float getRefX() {
          if (_refX == null) {
              _refX = new NumericProperty("refX", this, 0.0f);
          }
          return _refX.getFloat();
      }
  
      public float getX2() {
          if (_x2 == null) {
              _x2 = new NumericProperty("x2", this, 0.0f);
          }
          return _x2.getFloat();
      }
    
      public float getY1() {
          if (_y1 == null) {
              _y1 = new NumericProperty("y1", this, 0.0f);
          }
          return _y1.getFloat();
      }
  
      public float getY2() {
          if (_y2 == null) {
              _y2 = new NumericProperty("y2", this, 0.0f);
          }
          return _y2.getFloat();
      }
  
  
      public float getY() {
          if (_y == null) {
              _y = new YProperty(this);
          }
          return _y.getFloat();
      }
  
      /// <summary>
      /// Text offsets dy and dx default to 0.
      /// </summary>
      public float getDY() {
          if (_dy == null) {
              _dy = new NumericProperty("dy", this, 0.0f);
          }
          return _dy.getFloat();
      }
  
      public float getDX() {
          if (_dx == null) {
              _dx = new NumericProperty("dx", this, 0.0f);
          }
          return _dx.getFloat();
      }
  
  
      public SvgViewbox getViewBox() {
          // A present viewBox string is parsed by SvgViewbox; a missing or blank one falls through
          // to the fallback below.
          if (_viewbox == null) {
              string str = getString("viewBox").Trim();
  
              if (str.Length == 0) {
                  float dx = 0.0f;
                  float dy = 0.0f;
                  float width = 0.0f; 
                  float height = 0.0f; 
                  // Only an svg node falls back to its own x, y, width and height: x=0, y=0,
                  // width=200, height=100 with no viewBox gives the box (0,0,200,100). Any other
                  // node gets a box of zeros.
                  if (this is SvgNode) {
                      SvgNode svg_node = (SvgNode)this;
                      dx = svg_node.getX();
                      dy = svg_node.getY();
                      width = svg_node.getWidth();
                      height =  svg_node.getHeight();
                  }
                  _viewbox = new SvgViewbox(dx, dy, width, height);
  
              } else {
                  _viewbox = new SvgViewbox(str);
              }        
          }
  
          return _viewbox;
      }
  
      public SvgRect getViewport() {
          // Computed once: blank x and y become 0, blank width and height take the info's inner
          // userspace size, and percentages scale the ancestor viewport, e.g. width="50%" under an
          // ancestor viewport 400 wide gives 200.
          if (_viewport == null) {
              Node parent_vp = getParentViewportElement();
  
              float parent_width = 0f;
              float parent_height = 0f;
              // The ancestor's viewport is computed recursively; with no svg or symbol ancestor
              // every percentage resolves to 0.
              if (parent_vp != null) {
                  parent_width = parent_vp.getViewport().getWidth();
                  parent_height = parent_vp.getViewport().getHeight();
              }
              float x = getViewportProperty(this, "x", getString("x"), parent_width, 0, SvgLengthDirection.Horizontal);
              float y = getViewportProperty(this, "y",getString("y"), parent_height, 0, SvgLengthDirection.Vertical);
          
              // _info is dereferenced here even when width and height are given, so it must be
              // non-null.
              float width = getViewportProperty(this, "width", getString("width"), parent_width, _info.inner_width_userspace_pixels, SvgLengthDirection.Horizontal);
              float height = getViewportProperty(this, "height", getString("height"), parent_height, _info.inner_height_userspace_pixels, SvgLengthDirection.Vertical);
      
              _viewport = new SvgRect(x, y, width, height);
          }
  
          return _viewport;
      }
  
  
      /// <summary>
      /// True whenever the attribute is present, even if its value is blank.
      /// </summary>
      public bool getHasViewbox() {
          if (_attributes == null) {
              return false;
          }
          return _attributes.ContainsKey("viewBox");
      }    
      
  
      /// <summary>
      /// Checks only this node's own map; style properties count only after
      /// expandStyleAttributeIfNotDone has copied them in.
      /// </summary>
      public bool getHas(string name) {
          if (_attributes == null) {
              return false;
          }
          return _attributes.ContainsKey(name);
      }    
      
      public bool getHasX() {
        return getHas("x"); 
      }
  
      public bool getHasY() {
        return getHas("y"); 
      }
  
      public bool getHasDX() {
        return getHas("dx"); 
      }
  
      public bool getHasClass() {
        return getHas("class"); 
      }
  
      public bool getHasTransform() {
        return getHas("transform"); 
      }
          
  
      public bool getHasDY() {
        return getHas("dy"); 
      }
  
      /// <summary>
      /// Falls back to black when neither this node nor any ancestor sets a usable stop-color.
      /// </summary>
      public string getStopColor() {
          return getStringInherited("stop-color", "black");
      }
  
      public float getStopOpacity(){
          return getFloatInherited("stop-opacity", 1.0f);
      }
  
      /// <summary>
      /// Unlike getString, a missing attribute is also looked up in the parent, so the value comes
      /// from the nearest ancestor that sets something other than inherit, or deflt at the root; a
      /// stop with no stop-color under a gradient with stop-color="red" returns red.
      /// </summary>
      public string getStringInherited(string name, string deflt) {
          if ((_attributes == null) || !_attributes.ContainsKey(name)) {
              if (_parent == null) {
                  return deflt;
              }
              return _parent.getStringInherited(name, deflt);
          }
          string val = _attributes.getString(name);
          if ("inherit".Equals(val)) {
              if (_parent == null) {
                  return deflt;
              }
              return _parent.getStringInherited(name, deflt);
          } 
          return val;
          
      }
  
    /// <summary>
    /// Same lookup rules as getStringInherited, with the found string parsed by
    /// SvgRect.parseToFloat.
    /// </summary>
    public float getFloatInherited(string name, float deflt) {
        if ((_attributes == null) || !_attributes.ContainsKey(name)) {
            if (_parent == null) {
                return deflt;
            }
            return _parent.getFloatInherited(name, deflt);
        }
  
        string val = _attributes.getString(name);
        if ("inherit".Equals(val)) {
            if (_parent == null) {
                return deflt;
            }
            return _parent.getFloatInherited(name, deflt);
        }
        return SvgRect.parseToFloat(val);
    }
  
      /// <summary>
      /// A value ending in % gives that fraction of calcParentVP, so "25%" with 400 gives 100; a
      /// blank value gives defaultValue.
      /// </summary>
      float getViewportProperty(Node node, string propertyName, string inValue, float calcParentVP, float defaultValue, SvgLengthDirection dir) {
          inValue = inValue.Trim();
          float result;
          if (inValue.Length > 0) {
              if ( inValue.EndsWith("%") ) {
                  float val = SvgRect.parseToFloat(StringHelper.sub(inValue, 0, inValue.Length - 1)) / 100.0f;
                  result = calcParentVP * val;
              } else {
                  // Any other non-blank value is read through a fresh NumericProperty named
                  // propertyName on the node, so inValue itself is used only for the blank and
                  // percent checks.
                  NumericProperty prop = new NumericProperty(propertyName, node, 0);
                  result = prop.getFloat();
              }
          } else {
              result = defaultValue;
          }
          return result;
      }
  
      /// <summary>
      /// Base default is no transform; subclasses such as GNode, RectNode and LineNode override it
      /// to return true.
      /// </summary>
      public virtual bool getSupportsTransform() {
          return false;        
      }


        public bool getIsGraphicsElement() {
            // Decides by runtime type; a TextNode counts unless it is also a TSpanNode or a
            // StyleNode.
            if ((this is CircleNode)
                || (this is EllipseNode)
                || (this is LineNode)
                || (this is PathNode)
                || (this is PolygonNode)
                || (this is PolylineNode)
                || (this is RectNode)
                || ((this is TextNode) && (!(this is TSpanNode)) && (!(this is StyleNode)))
                || (this is UseNode)) {
                return true;
            }
            return false;
        }
  
        public bool getIsContainerElement() {
            // Decides by runtime type alone, independently of getSupportsChildren; PatternNode,
            // for instance, counts here though it keeps the base no-children default.
            if ((this is DefsNode)
                || (this is GNode)
                || (this is MarkerNode)
                || (this is PatternNode)
                || (this is SvgNode)
                || (this is SymbolNode)
                || (this is ANode)
                || (this is GlyphNode)
                || (this is MaskNode)
                || (this is MissingGlyphNode)
                || (this is SwitchNode)
                || (this is ANode)) {
                return true;
            }
            return false;
        }
  
      /// <summary>
      /// The z-index is read as an int from a property created on first call.
      /// </summary>
      public int getZIndex() {
          if (_z_index == null) {
            _z_index = new ZIndexProperty(this);
          }
          return _z_index.getInt();
      }
  
      /* Expands all the css properties that are listed within style attribute and
       * expands to proper attributes.
       */
      public void expandStyleAttributeIfNotDone() {
          // The flag is set before any other check, so even a node without a style attribute is
          // examined only once.
          if (_style_attribute_expanded) {
              return;
          }
          _style_attribute_expanded = true;
          
          if (_attributes == null || !_attributes.ContainsKey("style")) {
              return;
          }
          
          string style = _attributes.getString("style");
          if (style == null || style.Length == 0) {
              return;
          }
          
          // Each ';' item is split again on ':' and the trimmed first two parts become a name and
          // value; items that give fewer than two parts are skipped.
          String[] css_property_items = StringHelper.Split(style, ';');
          if (css_property_items == null) {
              return;
          }
  
          for (int k=0; k<css_property_items.Length; k++) {
              string css_property = css_property_items[k];
              String[] css_name_val = StringHelper.Split(css_property, ':');
              if (css_name_val == null) {
                  continue;
              }
              
              if (css_name_val.Length < 2) {
                continue;
              }
              
              string css_name = css_name_val[0].Trim();
              string css_val = css_name_val[1].Trim();
              
              // An attribute that already exists wins over the style entry, so fill="red" together
              // with style="fill:blue" keeps red.
              if (_attributes.ContainsKey(css_name)) {
                  continue;
              }
              _attributes.setObject(css_name, css_val);
          }
      }
  
  
      /// <summary>
      /// Returns the node's own map, not a copy, so changes made through it are seen by getString
      /// and the getHas checks.
      /// </summary>
      public GenericMap getAttributes() {
          return _attributes;
      }
  
      /// <summary>
      /// Base default is no children; subclasses such as GNode, DefsNode and SvgNode override it to
      /// return true.
      /// </summary>
      public virtual bool getSupportsChildren() {
          return false;
      }
  
      public MarkerStartProperty getMarkerStart() {
          if(_marker_start == null) {
              _marker_start = new MarkerStartProperty(this);
          }
          return _marker_start;
      }
  
      public MarkerMidProperty getMarkerMid() {
          if(_marker_mid == null) {
              _marker_mid = new MarkerMidProperty(this);
          }
          return _marker_mid;
      }
  
      public MarkerEndProperty getMarkerEnd() {
          if(_marker_end == null) {
              _marker_end = new MarkerEndProperty(this);
          }
            return _marker_end;
      }
  
      /// <summary>
      /// Marker width and height default to 3 each when markerWidth and markerHeight are absent.
      /// </summary>
      public float getMarkerWidth() {
          if (_marker_width == null) {
              _marker_width = new NumericProperty("markerWidth", this, 3);
          } 
          return _marker_width.getFloat();
      }
  
      public float getMarkerHeight() {
          if (_marker_height == null) {
              _marker_height = new NumericProperty("markerHeight", this, 3);
          }
          return _marker_height.getFloat();
      }
  
      /// <summary>
      /// Returns the direction from start to end in degrees using atan2(dy, dx); (0,0) to (1,1)
      /// gives 45 and (0,0) to (-1,0) gives 180.
      /// </summary>
      protected float getAngleFrom2Points(SvgPoint start, SvgPoint end) {
          float dx = end.x - start.x;
          float dy = end.y - start.y;
          float angle = Math2.toDegrees(Math2.Atan2(dy, dx));
          return angle;
      }

      /// <summary>
      /// Gradient focal coordinates fx and fy default to 0.
      /// </summary>
      public float getFx() {
          if (_fx == null) {
            _fx = new NumericProperty("fx", this, 0.0f);
          } 
          return _fx.getFloat();
      }
      
      public float getFy() {
          if (_fy == null) {
            _fy = new NumericProperty("fy", this, 0.0f);
          } 
          return _fy.getFloat();
      }
  }
}
