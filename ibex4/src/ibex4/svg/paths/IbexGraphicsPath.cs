/*
 * Builds an SVG path as an ordered list of part objects. It tracks the current point and the last
 * second control point, so relative and smooth commands resolve to absolute coordinates. Each
 * drawing call appends a part and moves the current point, so calls must follow the path's command
 * order. It also records text runs measured with the rendering context's fonts, keeps a fill rule
 * and an optional pre-translation, and answers bounding-box and marker-point queries by walking
 * the parts.
 */
using System;

using ibex4.collections;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;

namespace ibex4.svg.paths {
	/// <summary>
	/// Users can draw either by adding segments to the path or use the convenient
	/// methods.
	/// Each segment is stored as a part object in this path.
	/// </summary>
	internal class IbexGraphicsPath {
		/// <summary>
		/// Current point in absolute coordinates, starting at 0,0. Relative commands add their
		/// offsets to it.
		/// </summary>
		private float _x;
		private float _y;
		/// <summary>
		/// Second control point of the last curve, reflected by the smooth curve commands. It is
		/// null until a curve is drawn.
		/// </summary>
		private SvgPoint _control_pt2;

		protected float _pre_translate_x;
		protected float _pre_translate_y;
		private bool _pre_translate;
		string  fill_rule;

		private GenericList _parts = new GenericList();

		public void setFillRule(string str) {
			fill_rule = str;
		}

		public string getFillRule() {
			return fill_rule;
		}

		/// <summary>
		/// Sets the flag that marks the offsets as valid. Nothing shown here clears it again.
		/// </summary>
		public void setPreTranslate(float x, float y) {
			_pre_translate = true;
			_pre_translate_x = x;
			_pre_translate_y = y;
		}

		public bool getPreTranslate() {
			return _pre_translate;
		}

		public int size() {
			return GenericList.size(_parts);
		}

		public float getPreTranslateX() {
			return _pre_translate_x;
		}

		public float getPreTranslateY() {
			return _pre_translate_y;
		}

		
		/// <summary>
		/// The current point moves to the rectangle's x,y corner.
		/// </summary>
		public void addRect(float x, float y, float width, float height) {
			_parts.push_back(new GPRect(x, y, width, height));

			_x = x;
			_y = y;
		}

		public GenericList getParts()
		{
			return _parts;
		}

		//add text as one run, or character by character when the font lacks a glyph
		public void addText(RenderingContext rc, Node node, float x, float y, string buffer, bool need_len,
												string decoration)
		{
			if (buffer == null || buffer.Length == 0)
			{
				return;
			}

			SvgFontData font_data = new SvgFontData();
			// The font is chosen from the first character only.
			SvgRenderer.getFontHandle(rc, node, font_data, buffer[0]);

			ILogicalFont font = rc.getFont(font_data.font_handle);
			if (font == null)
			{
				return;
			}

			// If any character lacks a glyph in that font, the run is split into single characters
			// below.
			bool b_supports_all_glyphs = true;
			for (int x2 = 0; x2 < buffer.Length; x2++)
			{
				if (!font.getSupportsCodePoint(buffer[x2]))
				{
					b_supports_all_glyphs = false;
					break;
				}
			}

			if (b_supports_all_glyphs)
			{
				GPText tx = new GPText(x, y, buffer, decoration);
				int textlen_mps = measureTextMps(rc, node, buffer);
				// Widths come back in thousandths of a unit, so 12000 mps becomes a length of 12.
				tx.setLen(textlen_mps * 0.001f);
				_parts.push_back(tx);
				return;
			}

			// Each character is measured on its own, and measureTextMps picks a font for that
			// character. The x position then advances by its width, so widths of 5000 and 6000 mps
			// place the characters at x, x+5 and x+11.
			for (int x2 = 0; x2 < buffer.Length; x2++)
			{
				string str = new string(buffer[x2], 1);
				GPText tx = new GPText(x, y, str, decoration);
				int textlen_mps = measureTextMps(rc, node, str);
				x = x + textlen_mps * 0.001f;
				tx.setLen(textlen_mps * 0.001f);
				_parts.push_back(tx);
			}
		}

		/// <summary>
		/// Sums the width of each character at the chosen font size. A single character picks its
		/// font by that character, while longer strings pick it from the node alone. Returns 0 when
		/// no font is found, and also for an empty string.
		/// </summary>
		public static int measureTextMps(RenderingContext rc, Node node, string buffer)
		{
			SvgFontData font_data = new SvgFontData();
			if (buffer.Length == 1)
			{
				SvgRenderer.getFontHandle(rc, node, font_data, buffer[0]);
			}else
			{
				SvgRenderer.getFontHandle(rc, node, font_data);				
			}

			ILogicalFont font = rc.getFont(font_data.font_handle);
			if (font == null)
			{
				return 0;
			}

			int textlen_mps = 0;

			string str = buffer.ToString();
			for (int i = 0; i < str.Length; i++)
			{
				char ch = str[i];
				textlen_mps = textlen_mps + font.getWidthOf(ch, 0, font_data.font_size_pts);
			}

			return textlen_mps;
		}


		//-----------------------------------
		//Methods for adding path fragments

		public IbexGraphicsPath moveTo(float x, float y) {
			return moveTo(x, y, false);
		}

		/// <summary>
		/// Relative offsets are taken from the current point, and the move target becomes the new
		/// current point.
		/// </summary>
		public IbexGraphicsPath moveTo(float x, float y, bool relative) {
			if (relative) {
				x += _x;
				y += _y;
			}
			_parts.push_back(new GPMoveTo(x, y));

			_x = x;
			_y = y;

			return this;
		}

		/// <summary>
		/// The backward scan finds the most recent move, which is the start of the subpath just
		/// closed. If the next command is a relative move with at least two coordinates, the
		/// current point returns to that start (0,0 if there is none) and an explicit move is
		/// pushed there. Otherwise the current point just returns to the start. For M10 10 L20 10 Z
		/// m5 5, the next move lands at 15,15.
		/// </summary>
		public void closePath(char next_cmd, float[] next_coords, int next_coord_count) {
			_parts.push_back(GPClosePath.INSTANCE);

			GPMoveTo move_to = null;
			for (int i = size() - 1; i >= 0; i--) {
				if ((_parts[i]) is GPMoveTo) {
					move_to = (GPMoveTo) _parts[i];
					break;
				}
			}
			if (next_cmd == 'm') {		//next command is 'm' moveto relative
				if (next_coord_count >= 2) {
					_x = 0;
					_y = 0;
					if (move_to != null) {
						_x = move_to.x;
						_y = move_to.y;
					}
					//create the moveTo
					_parts.push_back(new GPMoveTo(_x, _y));
				}
			}else {
				if (move_to != null) {
					_x = move_to.x;
					_y = move_to.y;
				}
			}
		}

		/// <summary>
		/// Unlike the overload above, this leaves the current point where it was.
		/// </summary>
		public void closePath() {
			_parts.push_back(GPClosePath.INSTANCE);
		}

		public IbexGraphicsPath curveToCubic(SvgPoint end, SvgPoint control1, SvgPoint control2) {
			return curveToCubic(end, control1, control2, false);
		}

		/// <summary>
		/// Relative offsets are added into the caller's point objects in place. control2 itself is
		/// kept as the reflection source for a following smooth curve.
		/// </summary>
		public IbexGraphicsPath curveToCubic(SvgPoint end, SvgPoint control1, SvgPoint control2, bool relative) {
			if (relative) {
				end.x += _x;
				end.y += _y;
				control1.x += _x;
				control2.x += _x;
				control1.y += _y;
				control2.y += _y;
			}
			SvgPoint start = new SvgPoint(_x, _y);

			_parts.push_back(new GPCurveTo(start, end, control1, control2));
			_x = end.x;
			_y = end.y;
			_control_pt2 = control2;
			return this;
		}

		public IbexGraphicsPath lineTo(float x, float y) {
			return lineTo(x, y, false);
		}

		public IbexGraphicsPath lineTo(float x, float y, bool relative) {
			if (relative) {
				x += _x;
				y += _y;
			}

			_parts.push_back(new GPLineTo(x, y));

			_x = x;
			_y = y;

			return this;
		}

		/// <summary>
		/// Keeps the current y, so only x changes.
		/// </summary>
		public void lineToHorizontal(float x, bool relative) {
			float y = _y;
			if (relative) {
				x += _x;
			}
			_parts.push_back(new GPLineTo(x, y));
			_x = x;
			_y = y;
		}

		public void lineToVertical(float y, bool relative) {
			float x = _x;
			if (relative) {
				y += _y;
			}
			_parts.push_back(new GPLineTo(x, y));
			_x = x;
			_y = y;
		}

		/// <summary>
		/// The current point moves to the centre, not to the circumference.
		/// </summary>
		public void circle(float cx, float cy, float r) {
			_parts.push_back(new GPCircle(cx, cy, r));
			_x = cx;
			_y = cy;
		}

		/// <summary>
		/// If both radii are zero, nothing is drawn. If only one is zero, the ellipse collapses to
		/// a line from the centre: width 0 and height 5 at (2,3) gives a line from (2,3) to (2,8).
		/// In every drawn case the current point ends at the centre, replacing the line's end.
		/// </summary>
		public void ellipse(float cx, float cy, float width, float height, float pre_translate_x, float pre_translate_y)
		{
			if (width == 0 && height == 0)
			{
				return;
			}
			if (width == 0)
			{
				moveTo(cx, cy);
				lineTo(cx, cy + height);
			}else if (height == 0)
			{
				moveTo(cx, cy);
				lineTo(cx + width, cy);
			}else
			{
				_parts.push_back(new GPEllipse(cx, cy, width, height, pre_translate_x, pre_translate_y));
			}
			_x = cx;
			_y = cy;
		}

		//-----------------------------------
		//utility methods
		public void getContainingRect(SvgPoint top_left, SvgPoint bottom_right) {
			// The first part initialises the box, and later parts only widen it. An empty path
			// leaves both points as passed in.
			if (!GenericList.empty(_parts)) {
				bool first = true;
				foreach (GPPart part in _parts) {
					part.getContainingRect(top_left, bottom_right, first);
					first = false;
				}
			}
		}

		public IbexGraphicsPath curveToCubicSmooth(float x, float y, float x2, float y2) {
			return curveToCubicSmooth(x, y, x2, y2, false);
		}

		public IbexGraphicsPath curveToCubicSmooth(float x, float y, float x2, float y2, bool relative) {
			if (relative) {
				x += _x;
				y += _y;
				x2 += _x;
				y2 += _y;
			}

			// If the previous part was not a curve, the control point becomes the current point,
			// so reflection yields the current point. Otherwise it is mirrored through the current
			// point: with the current point at (10,10) and a previous control at (8,6), the first
			// control becomes (12,14).
			if (_control_pt2 == null || empty() || !(_parts.last() is GPCurveTo))
			{
				_control_pt2 = new SvgPoint(_x, _y);
			}
			float diff_x = _x - _control_pt2.x;
			float diff_y = _y - _control_pt2.y;

			_control_pt2.x = _x + diff_x;
			_control_pt2.y = _y + diff_y;

			_parts.push_back(new GPCurveTo(_x, _y, x, y, _control_pt2.x, _control_pt2.y, x2, y2));

			_x = x;
			_y = y;
			// A fresh point holds this curve's second control for the next smooth command.
			_control_pt2 = new SvgPoint(x2, y2);

			return this;
		}

		public IbexGraphicsPath curveToQuadraticSmooth(float x, float y) {
			return curveToQuadraticSmooth(x, y, false);
		}

		public IbexGraphicsPath curveToQuadraticSmooth(float x, float y, bool relative) {
			if (relative) {
				x += _x;
				y += _y;
			}
			// Curves added by the quadratic methods are also cubic parts, so they count as a
			// previous curve here.
			if (_control_pt2 == null || empty() || !(_parts.last() is GPCurveTo))
			{
				_control_pt2 = new SvgPoint(_x, _y);
			}
			float diff_x = _x - _control_pt2.x;
			float diff_y = _y - _control_pt2.y;

			_control_pt2.x = _x + diff_x;
			_control_pt2.y = _y + diff_y;

			// A smooth quadratic is stored as a cubic whose control points lie two thirds of the way
			// from each end to the quadratic control point.
			_parts.push_back(new GPCurveTo(_x, _y, x, y,
				_x + 2.0f / 3.0f * (_control_pt2.x - _x), _y + 2.0f / 3.0f * (_control_pt2.y - _y),
				x + 2.0f / 3.0f * (_control_pt2.x - x), y + 2.0f / 3.0f * (_control_pt2.y - y)));

			_x = x;
			_y = y;
			// _control_pt2 keeps the quadratic control point, so a following smooth quadratic reflects it.

			return this;
		}

		public IbexGraphicsPath curveToQuadratic(SvgPoint end, SvgPoint control1) {
			return curveToQuadratic(end, control1, false);
		}

		/// <summary>
		/// The quadratic is converted to a cubic. control1 = start + 2/3(q - start), and control2 =
		/// control1 + 1/3(end - start), which equals end + 2/3(q - end). With start (0,0), q (3,3)
		/// and end (6,0), this gives (2,2) and (4,2). Relative offsets are written into the
		/// caller's points.
		/// </summary>
		public IbexGraphicsPath curveToQuadratic(SvgPoint end, SvgPoint quadratic_control1, bool relative) {
			if (relative) {
				end.x += _x;
				end.y += _y;
				quadratic_control1.x += _x;
				quadratic_control1.y += _y;
			}

			SvgPoint start = new SvgPoint(_x, _y);

			SvgPoint control1 = new SvgPoint();
			control1.x = start.x + 2.0f / 3.0f * (quadratic_control1.x - start.x);
			control1.y = start.y + 2.0f / 3.0f * (quadratic_control1.y - start.y);

			SvgPoint control2 = new SvgPoint();
			control2.x = control1.x + 1.0f / 3.0f * (end.x - start.x);
			control2.y = control1.y + 1.0f / 3.0f * (end.y - start.y);

			// The non-relative overload is used because all points are already absolute.
			// Afterwards the stored second control is the cubic's control2, not q.
			curveToCubic(end, control1, control2);

			return this;
		}

		public IbexGraphicsPath ellipticArc(float x, float y, float rx, float ry, float x_axis_rotation, bool large_arc_flag,
											bool sweep_flag) {
			return ellipticArc(x, y, rx, ry, x_axis_rotation, large_arc_flag, sweep_flag, false);
		}

		public IbexGraphicsPath ellipticArc(float x, float y, float rx, float ry, float x_axis_rotation, bool large_arc_flag,
											bool sweep_flag, bool relative) {
			if (relative) {
				x += _x;
				y += _y;
			}
			// An arc that ends at the current point draws nothing.
			if (_x == x && _y == y) {
				return this;
			}
			//Added support for case where the ellipse has no radius
			if (rx == 0 && ry == 0) {
				return lineTo(x, y);
			}
			// Negative radii are made positive. C# % keeps the sign of the rotation, so -370
			// becomes -10.
			rx = Math.Abs(rx);
			ry = Math.Abs(ry);
			x_axis_rotation = x_axis_rotation % 360;

			_parts.push_back(new GPEllipticArcTo(new SvgPoint(_x, _y), rx, ry, x_axis_rotation, large_arc_flag, sweep_flag,
												 new SvgPoint(x, y)));
			_x = x;
			_y = y;
			return this;
		}

		public bool empty() {
			return GenericList.empty(_parts);
		}

		/// <summary>
		/// The sub-path's parts are added after this path's parts. The current point and control
		/// point are not updated.
		/// </summary>
		public void append(IbexGraphicsPath sub_path) {
			if (!sub_path.empty()) {
				_parts.add_range(sub_path.getParts());
			}
		}

		public SvgPoint getMarkerPlacementPoint(marker_position position) {
			if (empty()) {
				return null;
			}

			// The start marker uses the end point of the first part, usually the initial move.
			if (position == marker_position.start) {
				GPPart first_part = (GPPart) _parts.first();
				if (!(first_part is IGetFinalPoint)) {
					return null;
				}
				IGetFinalPoint gfp = (IGetFinalPoint) first_part;
				return gfp.getFinalPoint();
			}

			if (position == marker_position.end) {
				GPPart last_part = (GPPart) _parts.last();
				// A closed path ends where it began, so the end marker uses the first part's
				// point. Parts without a final point, such as text, give null.
				if (last_part is GPClosePath) {
					last_part = (GPPart) _parts.first();
				}
				if (!(last_part is IGetFinalPoint)) {
					return null;
				}
				IGetFinalPoint gfp = (IGetFinalPoint) last_part;
				return gfp.getFinalPoint();
			}
			return null;
		}
	}
}
