/*
 * Turns an SVG node tree into PDF content-stream operators, written as text lines into a
 * MemoryStream, and keeps a TransformationStack in step with the q/Q nesting it emits. render
 * passes the root to a NodeWriter once per distinct z-index, and that writer calls back into the
 * public methods here to push transforms, clips and containers and to fill or stroke paths, text
 * and images. Paths are split into runs and single parts, then written as m, l, c and h operators,
 * with circles, ellipses and elliptic arcs drawn as cubic Béziers. Colours, opacities, gradient
 * patterns, fonts and image XObjects are registered as resources in the shared SvgInfo. Each
 * method that leaves a q open also pushes the transform stack, and those returning int report how
 * many levels they pushed, so callers can close each one with popTransform or endContainer.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

using ibex4.collections;
using ibex4.color;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.maths.patterns;
using ibex4.destinations.pdf.maths.shading;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.imageloaders;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.svg.brushes;
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.svg.paths;
using ibex4.svg.pens;
using ibex4.svg.properties;
using ibex4.utils.curves;
using ibex4.utils.helpers;

namespace ibex4.svg {
	#region SvgRenderer
	/// <summary>
	/// The writer and transform stack are per-instance state used by almost every method, so the
	/// methods rely on initStream having run and on q/Q calls being balanced in the order they were
	/// opened.
	/// </summary>
	internal class SvgRenderer {
		/// <summary>
		/// Created by initStream; every write goes through it, and fillOrDrawText also hands its
		/// base stream to the rendering context.
		/// </summary>
		StreamWriter	_writer;
		/// <summary>
		/// Carries the rendering context, the resource-usage list, the outer and inner sizes, and
		/// the transparency-group flag that the opacity methods set.
		/// </summary>
		SvgInfo			_info;
		/// <summary>
		/// Images placed by the two ReferenceExternalImage methods are appended here.
		/// </summary>
		GenericList		_nested_images = new GenericList();
		/// <summary>
		/// Mirrors the PDF graphics-state stack: each q written here is matched by a push and each
		/// Q by a pop, so peek gives the current user-space transform that gradient patterns are
		/// tied to.
		/// </summary>
		TransformationStack _tstack = new TransformationStack();
		public SvgRenderer(SvgInfo info) {
			_info = info;
			// The identity base keeps peek valid before any transform has been pushed.
			_tstack.pushIdentity(null);
		}
		#region private
		void write(StringBuilder buff) {
			write(buff.ToString());
		}
		/// <summary>
		/// Each non-empty string becomes its own line; null or empty text writes nothing, not even
		/// the newline.
		/// </summary>
		void write(string text) {
			if (text == null || text.Length < 1) {
				return;
			}
			_writer.Write(text);
			_writer.Write("\n");
		}
		/// <summary>
		/// Depth-first walk that adds each node's z-index once, skipping values already present, so
		/// the list holds every distinct z-index in the tree in its key order.
		/// </summary>
		void findZIndexes(IbexSortedList results, Node node) {
			int z_index = node.getZIndex();
			if (!results.containsKey(z_index)) {
				results.add(z_index, z_index);
			}
			foreach (Node child in node.getChildren()) {
				findZIndexes(results, child);
			}
		}
		/// <summary>
		/// Returns the z-indexes of all nodes in the tree
		/// </summary>
		/// <param name="tree"></param>
		/// <returns></returns>
		IbexSortedList findZIndexes(SvgTree tree) {
			IbexSortedList results = new IbexSortedList();
			findZIndexes(results, tree.getRoot());
			return results;
		}
		/// <summary>
		/// AutoFlush sends each write straight into the MemoryStream, so the stream already holds
		/// everything written by the time it is handed to the rendering context for text.
		/// </summary>
		internal void initStream(MemoryStream destination_stream) {
			_writer = new StreamWriter(destination_stream);
			_writer.AutoFlush = true;
			_writer.NewLine = "\n";
		}
		#endregion
		#region internal		
		/// <summary>
		/// Renders an SVG file to a memory stream 
		/// </summary>
		/// <param name="rc"></param>
		/// <param name="tree">SVG tree</param>
		/// <param name="destination_stream">Memory stream</param>
		public void render(RenderingContext rc, SvgTree tree, MemoryStream destination_stream) {
			// An empty tree produces no output; the stream is not even wrapped in a writer.
			SvgNode root = tree.getRoot();
			if (root == null) {
				return;
			}
			initStream(destination_stream);
			// Example: nodes with z-indexes 0, 2, 0 and 1 give three passes, for 0, 1 and 2.
			IbexSortedList z_indexes = findZIndexes(tree);
			int i = 0;
			foreach (DictionaryEntry zIndexEntry in z_indexes) {
				// Each pass is wrapped in its own q/Q so state set while writing one layer does
				// not carry into the next; the node writer gets the z-index to draw and a flag
				// that is true only on the first pass.
				beginContainer(null);
				int z_index = (int) zIndexEntry.Key;
				SVGNodeStack stack = new SVGNodeStack();
				stack.push(root);
				NodeWriter writer = NodeWriterFactory.getWriter(root);
				writer.write(this, root, z_index, i == 0);
				endContainer(null);
				i++;
			}
		}
		/// <summary>
		/// Flips SVG's downward y axis into PDF's upward one and records the outer size.
		/// Scale(1,-1) followed by translate(0,-h) maps a point (x, y) to (x, h - y), so with h =
		/// 100 the SVG top edge y = 0 lands at 100. Both steps push, so the return is 2 and the
		/// caller owes two pops.
		/// </summary>
		public int setOuterSize(SvgRect size) {
			_info.outer_size_X_pts = size.getWidth();
			_info.outer_size_Y_pts = size.getHeight();
			int c = 0;
			c += scaleTransform(1.0f, -1.0f);
			c += translateTransformAndPush(0, -_info.outer_size_Y_pts, "setOuterSize");
			return c;
		}		
		/// <summary>
		/// Records the inner userspace size and intersects the clip with the rectangle using re W
		/// n; no q is written and the transform stack is untouched, so this clip lasts until an
		/// enclosing Q.
		/// </summary>
		public void setClipping(float x, float y, float width, float height) {
			_info.inner_width_userspace_pixels = width;
			_info.inner_height_userspace_pixels = height;
			StringBuilder b = new StringBuilder();
			b.Append(" ").Append(round(x)).Append(" ").Append(round(y)).Append(" ").Append(round(width)).Append(" ").Append(round(height)).Append(" re ");
			b.Append("W").Append(" ");
			b.Append("n").Append(" ");
			write(b);
		}			
		float roundf(float d) {
			return (float) System.Math.Round(d, 4);
		}
		/// <summary>
		/// Formats a number for the stream: magnitudes below 1e-05 become "0", and others are
		/// rounded to four decimals before formatting, so 0.123456 is formatted from 0.1235. An
		/// empty formatted result also falls back to "0".
		/// </summary>
		public static string round(float d) {
			if (System.Math.Abs(d) < 1e-05) {
				return "0";
			}
			string s = SvgRect.parseToString((float) System.Math.Round(d, 4));
			if (s == null || s.Length == 0) {
				return "0";
			}
			return s;
		}		
		public int scaleTransform(SvgPoint p) {
			return scaleTransform(p.x, p.y);
		}
		/// <summary>
		/// A zero factor writes nothing and returns 0, so callers must not pop for it. A tiny
		/// factor that rounds to zero at four decimals, such as 0.00003, is written as 0.0001 so
		/// the emitted matrix keeps a non-zero scale, while the tracked transform is multiplied by
		/// the exact value.
		/// </summary>
		public int scaleTransform(float sx, float sy) {
			if (sx == 0 || sy == 0) {
				return 0;
			}
			StringBuilder b = new StringBuilder();
			string s_scale_x = round(sx);
			if (roundf(sx) == 0)
				s_scale_x = "0.0001";
			string s_scale_y = round(sy);
			if (roundf(sy) == 0)
				s_scale_y = "0.0001";
			Transform tr_orig = new Transform(_tstack.peek());
			b.Append("q").Append(" ").Append(s_scale_x).Append(" ").Append("0 0 ").Append(s_scale_y).Append(" ").Append("0 0 cm");
			write(b);
			tr_orig.multiply(sx, 0, 0, sy, 0, 0);
			_tstack.push(tr_orig);
			return 1;
		}
		public int translateTransform(SvgPoint pt) {
			return translateTransformAndPush(pt.x, pt.y, "");
		}
		/// <summary>
		/// Writes q plus a pure translation cm and pushes the matching transform; returns 1 for the
		/// one pop the caller owes.
		/// </summary>
		public int translateTransformAndPush(float dx, float dy, string caller) {
			Transform tr_orig = new Transform(_tstack.peek());
			StringBuilder b = new StringBuilder();
			b.Append("q").Append(" ").Append("1 0 0 1 ").Append(round(dx)).Append(" ").Append(round(dy)).Append(" cm");
			write(b);
			tr_orig.multiply((int) dx, (int) dy, 0);
			_tstack.push(tr_orig);
			return 1;
		}		
		/// <summary>
		/// Closes one level opened by a transform, translation or clip push; each call must match
		/// one counted push.
		/// </summary>
		public void popTransform(Node node) {
			write(" Q");
			_tstack.pop();
		}
		/// <summary>
		/// Saves the graphics state without changing the matrix, so colours, widths, gs states and
		/// clips set inside are discarded by the matching endContainer.
		/// </summary>
		public void beginContainer(Node node) {
			Transform tr_orig = new Transform(_tstack.peek());
			write("q ");
			_tstack.push(tr_orig);
		}
		public void endContainer(Node node) {
			write(" Q ");
			_tstack.pop();
		}		
		/// <summary>
		/// Returns 0 without writing when the node is null or does not support transforms, so
		/// callers can add the result straight to their pop count.
		/// </summary>
		public int pushTransform(Node node) {
			if (node == null) {
				return 0;
			}
			if (!node.getSupportsTransform()) {
				return 0;
			}
			TransformProperty prop = node.getTransformProperty();
			return pushTransform(prop.getTransform(), node);
		}
		/// <summary>
		/// Writes the matrix as a b c d e f cm inside a new q and applies the same six values to
		/// the tracked transform; a null transform writes nothing and returns 0.
		/// </summary>
		public int pushTransform(SvgTransform transform, Node node) {
			if (transform == null) {
				return 0;
			}
			SvgMatrix m = transform.getMatrix();
			StringBuilder b = new StringBuilder();
			b.Append("q").Append(" ");
			b.Append(round(m.getA())).Append(" ").Append(round(m.getB())).Append(" ").Append(round(m.getC())).Append(" ");
			b.Append(round(m.getD())).Append(" ").Append(round(m.getE())).Append(" ").Append(round(m.getF())).Append(" ").Append("cm");
			Transform orig = new Transform(_tstack.peek());
			write(b);
			orig.multiply(m.getA(), m.getB(), m.getC(), m.getD(), m.getE(), m.getF());
			_tstack.push(orig);
			return 1;
		}
		void addExtGState(NamedExtendedGraphicsState pat) {
			_info.resource_usage.add(Constants.RESOURCE_USAGE_EXTGSTATE, pat);
		}
		#endregion
		#region fill
		/// <summary>
		/// Sets the fill colour for a solid or gradient brush.
		/// </summary>
		void setFillColorOnce(StringBuilder exec, IIbexBrush brush, IbexGraphicsPath path) {
			// Gradients need the path's bounding box: getContainingRect fills the two corner
			// points and the rectangle is built from their difference, so corners (10,20) and
			// (60,45) give x 10, y 20, width 50, height 25. Brushes of any other type append
			// nothing, leaving the current fill colour.
			if (brush is IbexSolidBrush) {
				setFillColorOnce_Solid(exec, (IbexSolidBrush) brush);
				return;
			}
			if (brush is IbexLinearGradientBrush) {
				SvgPoint start = new SvgPoint();
				SvgPoint end = new SvgPoint();
				path.getContainingRect(start, end);
				SvgRect rect = new SvgRect(start.x, start.y, end.x - start.x, end.y - start.y);
				setFillColorOnce_Linear(exec, (IbexLinearGradientBrush) brush, rect);
				return;
			}
			if (brush is IbexRadialGradientBrush) {
				SvgPoint start = new SvgPoint();
				SvgPoint end = new SvgPoint();
				path.getContainingRect(start, end);
				SvgRect rect = new SvgRect(start.x, start.y, end.x - start.x, end.y - start.y);
				setFillColorOnce_Radial(exec, (IbexRadialGradientBrush) brush, rect);
			}
		}
		void setFillColorOnce_Solid(StringBuilder exec, IbexSolidBrush brush) {
			// Colours that resolve to fewer than three components append nothing, not even the
			// opacity state; otherwise the first three components are written as rg after any gs.
			float[] c = PDFColorFactory.getColorVector(_info.rc, brush.getColor());
			if (c == null || c.Length < 3) {
				return;
			}
			float opacity = brush.getOpacity();
			appendOpacity(exec, opacity, false);
			exec.Append(" ").Append(round(c[0]));
			exec.Append(" ").Append(round(c[1]));
			exec.Append(" ").Append(round(c[2]));
			exec.Append(" ").Append("rg");
		}		
		void addPattern(ANamedPDFObject pattern) {
			_info.resource_usage.add(Constants.RESOURCE_USAGE_PATTERN, pattern);
		}
		#endregion
		#region appendPoints
		/// <summary>
		/// Appends the graphics path of a node to a path
		/// </summary>
		/// <param name="path">Path</param>
		/// <param name="node">Node</param>
		public void appendPoints(IbexGraphicsPath path, Node node) {
			// A <use> is resolved once by its xlink:href with a leading # removed; if the
			// referenced node is itself a <use> it matches none of the shape branches below and
			// nothing is appended. Empty or unresolved references are logged and skipped.
			if (node is UseNode) {
				string xlink_href = node.getString("xlink:href");
				if (xlink_href == null || xlink_href.Length == 0) {
					Logger.getLogger().info("<use> element has missing or null xlink:href");
					return;
				}
				xlink_href = StringHelper.removeLeading(xlink_href, "#");
				
				ibex4.svg.nodes.Node found_node = node.getInfo().tree.findUsedNode(xlink_href);
				if (found_node == null) {
					Logger.getLogger().info("cannot find referenced node for <use> element, xlink:href=\"" + xlink_href + "\"");
					return;
				}
				node = found_node;
			}
			// Only rect, path and polygon nodes contribute; each is turned into a fresh graphics
			// path by its node writer and appended to the caller's path.
			if (node is RectNode) {
				IbexGraphicsPath p = new ibex4.svg.nodewriters.RectNodeWriter().getGraphicsPath(_info.rc, (RectNode) node);
				path.append(p);
				return;
			}
			if (node is PathNode) {
				IbexGraphicsPath p = new PathNodeWriter().getGraphicsPath(_info.rc, (PathNode) node);
				path.append(p);
				return;
			}
			if (node is PolygonNode) {
				IbexGraphicsPath p = new PolygonNodeWriter().getGraphicsPath(_info.rc, (PolygonNode) node);
				path.append(p);
				return;
			}
		}
		#endregion
		#region PDF Operators
		/// <summary>
		/// Traces the rectangle as a closed m/l/h subpath rather than re, so it can share one
		/// painting operator with the other parts: (x,y), (x+w,y), (x+w,y+h), (x,y+h), then close.
		/// </summary>
		void appendPointsRect(StringBuilder exec, GPRect rect) {
			exec.Append(" ").Append(round(rect.x));
			exec.Append(" ").Append(round(rect.y));
			exec.Append(" ").Append("m");
			exec.Append(" ").Append(round(rect.x + rect.width));
			exec.Append(" ").Append(round(rect.y));
			exec.Append(" ").Append("l");
			exec.Append(" ").Append(round(rect.x + rect.width));
			exec.Append(" ").Append(round(rect.y + rect.height));
			exec.Append(" ").Append("l");
			exec.Append(" ").Append(round(rect.x));
			exec.Append(" ").Append(round(rect.y + rect.height));
			exec.Append(" ").Append("l");
			exec.Append(" ").Append("h");
		}
		/// <summary>
		/// Used for arcs with a zero radius and for line segments coming from the arc iterator.
		/// </summary>
		void appendPointsLineTo(StringBuilder exec, SvgPoint dest) {
			exec.Append(" ").Append(round(dest.x));
			exec.Append(" ").Append(round(dest.y));
			exec.Append(" ").Append("l");
			exec.Append(" ");
		}
		/// <summary>
		/// Writes one run produced by breakPathIntoSubsets; point types other than move, line,
		/// curve and elliptic arc are passed over.
		/// </summary>
		void appendPointsList(StringBuilder exec, GenericList pts) {
			if (GenericList.empty(pts)) {
				return;
			}
			foreach (GPPoint point in pts) {
				if (point is GPLineTo) {
					GPLineTo pt = (GPLineTo) point;
					exec.Append(" ").Append(round(pt.x));
					exec.Append(" ").Append(round(pt.y));
					exec.Append(" ").Append("l");
					exec.Append(" ");
					continue;
				}
				if (point is GPMoveTo) {
					GPMoveTo pt = (GPMoveTo) point;
					exec.Append(" ").Append(round(pt.x));
					exec.Append(" ").Append(round(pt.y));
					exec.Append(" ").Append("m");
					exec.Append(" ");
					continue;
				}
				if (point is GPCurveTo) {
					GPCurveTo pt = (GPCurveTo) point;
					appendPointsCurve(exec, pt);
					continue;
				}
				if (point is GPEllipticArcTo) {
					GPEllipticArcTo pt = (GPEllipticArcTo) point;
					appendPointsEllipticArcTo(exec, pt);
					continue;
				}
			}
		}
		/// <summary>
		/// An opacity of exactly 1 adds no graphics state, and output stays opaque. Any other
		/// value maps to 0..256 by multiplying by 256; for example, 0.5 gives 128. Using the state
		/// marks the image as needing a transparency group.
		/// </summary>
		void appendOpacity(StringBuilder exec, float A, bool stroking) {
			// Needs a rendering context; without one the opacity is dropped. The level is
			// truncated to an int, so 0.3 gives 76.
			if (A != 1 && _info.rc != null) {
				NamedExtendedGraphicsState gstate = _info.rc.createNewGState((int) (256 * A), stroking);
				if (gstate != null) {
					exec.Append(" /" + gstate.getNamedPDFObjectName() + " gs" + "\n");
					addExtGState(gstate);
					_info.use_transparency_group = true;
				}
			}
		}
		/// <summary>
		/// Unlike appendOpacity, this writes nothing to the stream; it only registers the state and
		/// returns its number for a gradient pattern to carry. It returns 0 when there is no
		/// context or no state, and it does not skip an opacity of 1.
		/// </summary>
		public int createOpacityExtGState(float A) {
			if (_info.rc != null) {
				NamedExtendedGraphicsState gstate = _info.rc.createNewGState((int) (256 * A), false);
				if (gstate != null) {
					addExtGState(gstate);
					_info.use_transparency_group = true;
					return gstate.getNumber();
				}
			}
			return 0;
		}
		/// <summary>
		/// Registers a fully transparent state (level 0) and selects it with gs; unlike the other
		/// opacity methods it leaves the transparency-group flag as it was.
		/// </summary>
		void appendOpacityZero(StringBuilder exec, bool stroking) {
			if (_info.rc != null) {
				NamedExtendedGraphicsState gstate = _info.rc.createNewGState(0, stroking);
				if (gstate != null) {
					exec.Append(" /" + gstate.getNamedPDFObjectName() + " gs" + "\n");
					addExtGState(gstate);
				}
			}
		}
		/// <summary>
		/// Breaks a path into subsets
		/// </summary>
		/// <returns>List of objects: <see cref="ibex4.svg.paths.GPRect"/> or a list of points</returns>
		GenericList breakPathIntoSubsets(IbexGraphicsPath path) {
			// Rects, circles, curves, close-paths, ellipses and text become single elements; a
			// move, line or arc starts a run that absorbs the following lines, curves and arcs. A
			// move ends a run, so each subpath gets its own list. Example: move, line, line,
			// close, move, curve gives [move line line], close, [move curve].
			GenericList elements = new GenericList();
			GenericList unconvered_list = new GenericList(path.getParts());
			while (!GenericList.empty(unconvered_list)) {
				GPPart item = (GPPart) unconvered_list.first();
				// One at at time
				if (item is GPRect || item is GPCircle || item is GPCurveTo || item is GPClosePath || item is GPEllipse) {
					elements.push_back(item);
					unconvered_list.remove_first();
					continue;
				}
				if (item is GPText) {
					elements.push_back(item);
					unconvered_list.remove_first();
					continue;
				}
				if (item is GPMoveTo || item is GPLineTo || item is GPEllipticArcTo) {
					GenericList sublist = new GenericList();
					sublist.push_back(item);
					unconvered_list.remove_first();
					item = (GPPart) unconvered_list.first();
					// Curves inside a run stay in that run; only a curve that does not follow a
					// move, line or arc is emitted on its own.
					while (item is GPLineTo || item is GPCurveTo || item is GPEllipticArcTo) {
						sublist.push_back(item);
						unconvered_list.remove_first();
						item = (GPPart) unconvered_list.first();
					}
					if (!GenericList.empty(sublist)) {
						elements.push_back(sublist);
					}
				}
			}
			return elements;
		}
		#endregion
		#region paths
		/// <summary>
		/// Each paint is wrapped in a container so the stroke colour, width, dash and gs state set
		/// for it end at the matching Q.
		/// </summary>
		public void strokePath(Node node, IbexPen pen, IbexGraphicsPath path, bool rendering_text) {
			beginContainer(node);
			fillOrStrokePath(node, null, pen, path, false, rendering_text);
			endContainer(node);
		}
		public void fillPath(Node node, IIbexBrush brush, IbexGraphicsPath path, bool rendering_text) {
			beginContainer(node);
			fillOrStrokePath(node, brush, null, path, true, rendering_text);
			endContainer(node);
		}
		/// <summary>
		/// Builds the colour setup, the outline and one painting operator in a single buffer and
		/// writes it at once. It returns before writing anything when the needed brush or pen is
		/// missing, so no q is left open.
		/// </summary>
		void fillOrStrokePath(Node node, IIbexBrush brush, IbexPen pen, IbexGraphicsPath path, bool fill, bool rendering_text) {
			if (fill && brush == null) {
				return;
			}
			if (!fill && pen == null) {
				return;
			}
			// A pre-translated path opens two levels, a container and a translation, which the two
			// endContainer calls at the end close.
			if (path.getPreTranslate()) {
				beginContainer(node);
				translateTransformAndPush(path.getPreTranslateX(), path.getPreTranslateY(), "pretranslate");
			}

			StringBuilder exec = new StringBuilder();
			if (fill) {
				// Text render mode 0 fills glyphs and mode 1 strokes them, matching the operation
				// on the path.
				if (rendering_text) {
					exec.Append(" 0 Tr");
				}
				setFillColorOnce(exec, brush, path);
			}
			else {
				if (rendering_text) {
					exec.Append(" 1 Tr");
				}
				setStrokeColor(exec, pen);
			}


			// Text parts keep their place among the geometry: fillOrDrawText writes out the buffer
			// built so far before drawing the text, so earlier outline operators are not reordered
			// behind it.
			GenericList unconvered_list = breakPathIntoSubsets(path);
			foreach (object item in unconvered_list) {
				if (item is GPRect) {
					appendPointsRect(exec, (GPRect) item);
					continue;
				}
				if (item is GPCircle) {
					appendPointsCircle(exec, (GPCircle) item);
					continue;
				}
				if (item is GPEllipse) {
					appendPointsEllipse(exec, (GPEllipse) item);
					continue;
				}
				if (item is GPCurveTo) {
					appendPointsCurve(exec, (GPCurveTo) item);
					continue;
				}
				if (item is GenericList) {
					appendPointsList(exec, (GenericList) item);
					continue;
				}
				if (item is GPClosePath) {
					exec.Append(" ").Append("h");
					continue;
				}
				if (item is GPText) {
					fillOrDrawText(exec, node, brush, pen, (GPText) item, fill);
				}
			}

			// Even-odd fill uses f*, anything else the nonzero f; strokes always end with S.
			string fill_rule = path.getFillRule();
			if (fill) {
				if (fill_rule == Constants.ATTRIBUTE_FILL_RULE_EVENODD) {
					exec.Append(" ").Append("f*");
				}
				else {
					exec.Append(" ").Append("f");
				}
			}
			else {
				exec.Append(" ").Append("S");
			}
			write(exec);
			if (path.getPreTranslate()) {
				endContainer(node);
				endContainer(node);
			}
		}
		/// <summary>
		/// Starts at (cx, cy-r) and goes through four quarters, alternating the clockwise flag: for
		/// centre (0,0) and r 10 the end points are (-10,0), (0,10), (10,0) and back to (0,-10). No
		/// h is written, so the close is left to the rest of the path.
		/// </summary>
		void appendPointsCircle(StringBuilder exec, GPCircle circle) {
			if (circle == null) {
				return;
			}
			exec.Append(" ").Append(round(circle.cx));
			exec.Append(" ").Append(round(circle.cy - circle.r));
			exec.Append(" ").Append("m");
			appendPointsCircleQuarter(exec, circle.cx, circle.cy - circle.r,
									  circle.cx - circle.r, circle.cy, circle.r, false);
			appendPointsCircleQuarter(exec, circle.cx - circle.r, circle.cy,
									  circle.cx, circle.cy + circle.r, circle.r, true);
			appendPointsCircleQuarter(exec, circle.cx, circle.cy + circle.r,
									  circle.cx + circle.r, circle.cy, circle.r, false);
			appendPointsCircleQuarter(exec, circle.cx + circle.r, circle.cy,
									  circle.cx, circle.cy - circle.r, circle.r, true);
		}
		/// <summary>
		/// The curve's start is the current point, so only the two control points and the end are
		/// written.
		/// </summary>
		void appendPointsCurve(StringBuilder exec, GPCurveTo curve) {
			if (curve == null) {
				return;
			}
			exec.Append(" ").Append(round(curve.x1));
			exec.Append(" ").Append(round(curve.y1));
			exec.Append(" ").Append(round(curve.x2));
			exec.Append(" ").Append(round(curve.y2));
			exec.Append(" ").Append(round(curve.end.x));
			exec.Append(" ").Append(round(curve.end.y));
			exec.Append(" ").Append("c");
		}
		/// <summary>
		/// This function appends points to draw a quarter of a circle.
		/// </summary>
		void appendPointsCircleQuarter(StringBuilder exec, float startx, float starty, float endx, float endy,
									   float radius, bool clockwise) {
			SvgPoint curve_start = new SvgPoint(startx, starty);
			SvgPoint curve_end = new SvgPoint(endx, endy);
			appendPointsCircleQuarterScaled(exec, curve_start, curve_end, radius, clockwise, false, 1.0f, 1.0f);
		}
		/// <summary>
		/// Control points come from Bezier.calculateControlPoints for a quarter arc of the given
		/// radius. When scale_x differs from 1 by more than 1e-05, both controls and one end point
		/// are stretched horizontally; scale_start picks which end, and only curve_end is written,
		/// so stretching the start changes only the caller's point object.
		/// </summary>
		void appendPointsCircleQuarterScaled(StringBuilder exec, SvgPoint curve_start, SvgPoint curve_end,
											 float radius, bool clockwise, bool scale_start, float scale_x, float scale_y) {
			BezierResultF res = Bezier.calculateControlPoints(clockwise,
															  curve_start,
															  curve_end,
															  radius);
			if (scale_x > 1.00001 || scale_x < 0.99999) {
				SvgMatrix scale1 = new SvgMatrix().scaleNonUniform(scale_x, 1);
				scale1.transformPoint(res.control1);
				scale1.transformPoint(res.control2);
				if (scale_start) {
					scale1.transformPoint(curve_start);
				}
				else {
					scale1.transformPoint(curve_end);
				}
			}

			exec.Append(" ").Append(round(res.control1.x));
			exec.Append(" ").Append(round(res.control1.y));
			exec.Append(" ").Append(round(res.control2.x));
			exec.Append(" ").Append(round(res.control2.y));
			exec.Append(" ").Append(round(curve_end.x));
			exec.Append(" ").Append(round(curve_end.y));
			exec.Append(" ").Append("c");
		}
		/// <summary>
		/// Draws an ellipse centred on the origin from four quarter circles of radius height,
		/// stretched across by width/height. For width 20 and height 10 the scale is 2 and,
		/// starting at (0,-10), the end points are (-20,0), (0,10), (20,0) and (0,-10).
		/// Non-positive sizes write nothing, which also keeps the division by height defined.
		/// </summary>
		void appendPointsEllipse(StringBuilder exec, GPEllipse ellipse) {
			if (ellipse == null || ellipse.width <= 0 || ellipse.height <= 0) {
				return;
			}
			float radiusHeight = (float) ellipse.height;
			float scale = ((float) ellipse.width) / ((float) ellipse.height);
			exec.Append(" ").Append(round(0f));
			exec.Append(" ").Append(round(-radiusHeight));
			exec.Append(" ").Append("m");
			// Quarters ending on the horizontal axis stretch their end point; the others stretch
			// only their start, which lies on that axis and is not written.
			appendPointsCircleQuarterScaled(exec, new SvgPoint(0, -radiusHeight), new SvgPoint(-radiusHeight, 0),
											radiusHeight, false, false, scale, 1);
			appendPointsCircleQuarterScaled(exec, new SvgPoint(-radiusHeight, 0), new SvgPoint(0, radiusHeight),
											radiusHeight, true, true, scale, 1);
			appendPointsCircleQuarterScaled(exec, new SvgPoint(0, radiusHeight), new SvgPoint(radiusHeight, 0),
											radiusHeight, false, false, scale, 1);
			appendPointsCircleQuarterScaled(exec, new SvgPoint(radiusHeight, 0), new SvgPoint(0, -radiusHeight),
											radiusHeight, true, true, scale, 1);
		}
		/// <summary>
		/// Converts an SVG endpoint arc into centre form: corrected radii, centre, and start and
		/// sweep angles in degrees. appendPointsEllipticArcTo calls this only after rejecting equal
		/// end points and zero radii, which keeps the radius and denominator divisions away from
		/// zero. Example: from (0,0) to (10,0) with rx = ry = 2 and no rotation, the radii grow to
		/// 5, the centre is (5,0), the start angle is 180 and the extent 180, or -180 when
		/// sweep_flag is false.
		/// </summary>
		ArcParameters GetCalculatedArcValues(GPEllipticArcTo curve) {
			ArcParameters result = new ArcParameters();
			SvgPoint p1 = curve.start;
			SvgPoint p2 = curve.end;

			// The elliptical arc equations are rotated by the rotation of the ellipse
			// to get to a situation where the center of the ellipsis is on the origin.

			double x1 = p1.x;
			double y1 = p1.y;
			double x2 = p2.x;
			double y2 = p2.y;
			// Simple midpoint between p1 and p2
			double cx = (x1 - x2) / 2;
			double cy = (y1 - y2) / 2;
			// Pre-rotate xmid and ymid by -phi
			double phi = ((double) curve.x_axis_rotation) * Math.PI / 180;
			double cosphi = Math.Cos(phi);
			double sinphi = Math.Sin(phi);
			double xp = cosphi * cx + sinphi * cy;
			double yp = -sinphi * cx + cosphi * cy;
			double rx = Math.Abs(curve.rx);
			double ry = Math.Abs(curve.ry);
			double rxsq = rx * rx;
			double rysq = ry * ry;
			double xpsq = xp * xp;
			double ypsq = yp * yp;

			// Check if the ellipse's radius are large enough to reach the other side
			double radical = xpsq / rxsq + ypsq / rysq;
			// Radii too small to span the end points are scaled up by the square root of radical
			// so the arc just fits; a radical of 6.25 multiplies both radii by 2.5.
			if (radical > 1.0) {
				rx = Math.Sqrt(radical) * rx;
				ry = Math.Sqrt(radical) * ry;
				// Pre-calculate some values
				rxsq = rx * rx;
				rysq = ry * ry;
			}
			// The centre lies on one side of the chord or the other depending on whether
			// large_arc_flag equals sweep_flag.
			double sign = (curve.large_arc_flag == curve.sweep_flag) ? -1 : 1;
			double tmp = (rxsq * rysq - rxsq * ypsq - rysq * xpsq) / (rxsq * ypsq + rysq * xpsq);

			double coef;
			// A slightly negative value from rounding, as after the radii are scaled to fit
			// exactly, is clamped so the square root is defined and the centre falls on the
			// chord's midpoint.
			if (tmp < 0) {
				tmp = 0;
			}
			coef = sign * Math.Sqrt(tmp);
			double cxp = coef * ((rx * yp) / ry);
			double cyp = coef * (-(ry * xp) / rx);

			// Get the center of the ellipse by rotating it back by phi
			double cx2 = (x1 + x2) / 2;
			double cy2 = (y1 + y2) / 2;
			double ccx = cx2 + (cosphi * cxp - sinphi * cyp);
			double ccy = cy2 + (sinphi * cxp + cosphi * cyp);

			// Rotate (cx,cy) onto (0,0)
			double p1x = xp - cxp;
			double p1y = yp - cyp;
			// Rotate (cx,cy) onto (0,0)
			double p2x = -xp - cxp;
			double p2y = -yp - cyp;

			double angleStart;
			double angleExtent;
			double dotp;
			double lenp1p2;
			lenp1p2 = Math.Sqrt(p1x * p1x + p1y * p1y);
			dotp = p1x;
			// get the angle of (p1x, p1y) (from the origin)
			sign = 1;
			if (p1y < 0) {
				sign = -1;
			}
			angleStart = sign * Math2.Acos(dotp / lenp1p2);
			angleStart = (angleStart * 180 / Math.PI);
			lenp1p2 = Math.Sqrt(
                (p1x * p1x + p1y * p1y) *
                (p2x * p2x + p2y * p2y)
            );

			dotp = p1x * p2x + p1y * p2y;
			sign = 1;
			// The sign of the cross product gives the turning direction from the start vector to
			// the end vector.
			if (p1x * p2y - p1y * p2x < 0) {
				sign = -1;
			}
			angleExtent = sign * Math2.Acos(dotp / lenp1p2);
			angleExtent = (angleExtent * 180 / Math.PI);

			// Forces the sweep direction to match sweep_flag: a false flag needs a negative extent
			// and a true flag a positive one, so a full turn is removed or added.
			if (!curve.sweep_flag && angleExtent > 0) {
				angleExtent -= 360;
			}
			else if (curve.sweep_flag && angleExtent < 0) {
				angleExtent += 360;
			}
			// The C# remainder keeps the sign, so a start of -190 stays -190 rather than becoming
			// 170.
			angleExtent = angleExtent % 360;
			angleStart = angleStart % 360;
			result.CorrRx = (float) rx;
			result.CorrRy = (float) ry;
			result.Cx = (float) ccx;
			result.Cy = (float) ccy;
			result.AngleStart = (float) angleStart;
			result.AngleExtent = (float) angleExtent;
			return result;
		}
		/// <summary>
		/// This routine converts an angle to a parameter to be used for the near
		/// equivalent arc creation.
		/// </summary>
		/// <param name="sqrd1Tod2">The square of the ratio between width and height</param>
		/// <param name="angle">The input angle</param>
		/// <returns></returns>
		double ConvertArcAngle(float sqrd1Tod2, float angle) {
			// Within a quadrant the result satisfies tan(result) = sqrt(sqrd1Tod2) times
			// tan(angle). Example: 45 degrees with a width to height ratio of 2 (squared 4) gives
			// acos(1/sqrt 5), about 63.43; 135 degrees falls in the second quadrant and gives 180
			// - 63.43 = 116.57.
			double a = Math2.toRadians(angle);
			double tana = Math2.Tan(a);
			double num = 1 / Math.Sqrt(sqrd1Tod2 * (tana * tana) + 1);
			double acosnum = Math2.Acos(num);
			double result = Math2.toDegrees(acosnum);
			// The quadrant comes from the truncated magnitude, so -100 uses the second-quadrant
			// rule and is then negated; whole turns of the truncated angle are added back at the
			// end, so 400 ends up 360 more than 40 would.
			int quadrant = (Math.Abs((int)angle)) / 90;
			switch (quadrant & 3) {
			case 1:
				result = 180 - result;//second quadrant
				break;
			case 2:
				result = 180 + result;//third quadrant
				break;
			case 3:
				result = 360 - result;//fourth quadrant
				break;
			}
			if (angle < 0) {
				result = -result;
			}
			result += (((int)angle) / 360) * 360;
			return result;
		}
		/// <summary>
		/// Builds the axis-aligned arc for the box x, y, width, height. Sweeps of 360 or more are
		/// cut to one full turn. Both end angles go through ConvertArcAngle and the sweep is their
		/// difference, so start 0 and sweep 45 with width twice height give a sweep of about 63.43;
		/// both values are negated before the Arc2D gets them.
		/// </summary>
		Arc2D makeArc(float x, float y, float width, float height, float startAngle, float sweepAngle) {
			if (sweepAngle >= 360) {
				sweepAngle = 360F;
			}
			float aspectRatio = width / height;
			float sqrdRatio = aspectRatio * aspectRatio;
			float sqrdAngle = (float)ConvertArcAngle(sqrdRatio, (startAngle));
			float tmp = (float)ConvertArcAngle(sqrdRatio, (startAngle + sweepAngle));
			float sqrdArcAngle = tmp - sqrdAngle;

			Arc2D arc = new Arc2D (
                x, y, 
                width, 
                height, 
                (-sqrdAngle), 
                (-sqrdArcAngle), 
                arc_types.open
            );
			return arc;
		}
		void appendPointsCubic(StringBuilder exec, SvgPoint curve_end, SvgPoint control1, SvgPoint control2) {
			exec.Append(" ").Append(round(control1.x));
			exec.Append(" ").Append(round(control1.y));
			exec.Append(" ").Append(round(control2.x));
			exec.Append(" ").Append(round(control2.y));
			exec.Append(" ").Append(round(curve_end.x));
			exec.Append(" ").Append(round(curve_end.y));
			exec.Append(" ").Append("c");
		}
		/// <summary>
		/// Convert an elliptic arc to a list of points & append it to a string buffer
		/// </summary>
		void appendPointsEllipticArcTo(StringBuilder exec, GPEllipticArcTo curve) {
			// Equal end points draw nothing and a zero radius becomes a straight line to the end.
			// Otherwise the arc is computed in centre form, built unrotated around that centre,
			// and each segment from the iterator is rotated by x_axis_rotation about the centre
			// before it is written.
			if (curve == null) {
				return;
			}
			if (curve.start.x == curve.end.x && curve.start.y == curve.end.y) {
				return;
			}
			if (curve.rx == 0 || curve.ry == 0) {
				appendPointsLineTo(exec, curve.end);
				return;
			}
			ArcParameters ap = GetCalculatedArcValues(curve);
			if (ap == null) {
				return;
			}
			Arc2D arc = makeArc(
				ap.Cx - ap.CorrRx,
				ap.Cy - ap.CorrRy,
				ap.CorrRx * 2,
				ap.CorrRy * 2,
				ap.AngleStart,
				ap.AngleExtent);
			if (arc == null) {
				return;
			}
			SvgMatrix t = null;
			if (curve.x_axis_rotation != 0) {
				SvgTransform st;
				st = new SvgTransform();
				// setRotate sets the rotational values
				st.setRotate(curve.x_axis_rotation, ap.Cx, ap.Cy);
				t = st.getMatrix();
			}
			else {
				t = new SvgMatrix(); // identity
			}
			ArcIterator arci = new ArcIterator(arc);
			while (!arci.isDone()) {
				SvgPoint p = null;
				float[] coords = new float[6];
				int j = arci.currentSegment(coords);
				// Segment code 5 is written as a line to its first coordinate pair and code 2 as a
				// cubic from all six values; any other code writes nothing.
				switch (j) {
				case 5:
					p = new SvgPoint(coords[0], coords[1]);
					t.transformPoint(p);
					appendPointsLineTo(exec, p);
					break;

				case 2:
					SvgPoint control1 = new SvgPoint(coords[0], coords[1]);
					SvgPoint control2 = new SvgPoint(coords[2], coords[3]);
					p = new SvgPoint(coords[4], coords[5]);
					t.transformPoint(control1);
					t.transformPoint(control2);
					t.transformPoint(p);
					appendPointsCubic(exec, p, control1, control2);
					break;
				}
				arci.next();
			}
		}
		#endregion
		#region text
		/// <summary>
		/// Resolves the node's font through a temporary FO block so the usual property parsing
		/// applies; the size comes back in millipoints and is stored in points.
		/// </summary>
		public static void getFontHandle(RenderingContext rc, Node node, SvgFontData data) {
			string font_family = node.getFontFamily().getString();
			string font_style = node.getFontStyle().getString();
			string font_weight = node.getFontWeight().getString();
			string font_size = node.getFontSize().getString();
			FOBlock block = new FOBlock(rc);
			block.setProperty(Constants.PROPERTY_FONT_FAMILY, font_family);
			block.setProperty(Constants.PROPERTY_FONT_SIZE, font_size);
			block.setProperty(Constants.PROPERTY_FONT_STYLE, font_style);
			block.setProperty(Constants.PROPERTY_FONT_WEIGHT, font_weight);
			data.font_size_pts = block.get(Constants.PROPERTY_FONT_SIZE).getMps(block) * Constants.SIZE_MILLIPOINTS_TO_POINTS;
			data.font_handle = rc.getFontHandle(block);
		}
		/// <summary>
		/// Same as the overload above, but passes the code point on to the rendering context's font
		/// lookup.
		/// </summary>
		public static void getFontHandle(RenderingContext rc, Node node, SvgFontData data, int code_point) {
			string font_family = node.getFontFamily().getString();
			string font_style = node.getFontStyle().getString();
			string font_weight = node.getFontWeight().getString();
			string font_size = node.getFontSize().getString();
			FOBlock block = new FOBlock(rc);
			block.setProperty(Constants.PROPERTY_FONT_FAMILY, font_family);
			block.setProperty(Constants.PROPERTY_FONT_SIZE, font_size);
			block.setProperty(Constants.PROPERTY_FONT_STYLE, font_style);
			block.setProperty(Constants.PROPERTY_FONT_WEIGHT, font_weight);
			data.font_size_pts = block.get(Constants.PROPERTY_FONT_SIZE).getMps(block) * Constants.SIZE_MILLIPOINTS_TO_POINTS;
			data.font_handle = rc.getFontHandle(block, code_point);
		}
		/// <summary>
		/// Operators already in exec are written first and the buffer emptied, so outline operators
		/// keep their order and the caller's final painting operator comes after the text.
		/// </summary>
		void fillOrDrawText(StringBuilder exec, Node node, IIbexBrush brush, IbexPen pen, GPText text, bool fill) {
			write(exec);
			exec.Length = 0;

			string buff = text.getBuffer();
			if (StringHelper.empty(buff)) {
				return;
			}
			SvgFontData data = new SvgFontData();
			if (buff.Length > 0) {
				// The first character is passed as the code point for the font lookup.
				getFontHandle(_info.rc, node, data, buff[0]);
			}
			else {
				getFontHandle(_info.rc, node, data);
			}

			// Letters are converted with this handle and each is set to it, so the whole run uses
			// one font.
			Run r = new Run(data.font_size_pts, data.font_handle, 0);
			StringBuilder text2 = new StringBuilder(buff);
			GenericList letters = r.convertStringToLetters(_info.rc, text2, data.font_handle);
			foreach (Letter l in letters) {
				l.font_handle = data.font_handle;
				r.push_back(l);
			}
			// The physical font is added to the catalog and listed as a used resource so the
			// content can refer to it.
			ILogicalFont font = _info.rc.getFont(data.font_handle);
			IPhysicalFont pfont = _info.rc.getPhysicalFontFromLogicalFont(_info.rc, font);
			_info.rc.getCatalog().addFont(pfont);
			_info.resource_usage.add(Constants.RESOURCE_USAGE_FONT, (ANamedPDFObject) pfont);

			TextStateRGB rgb = new TextStateRGB();
			// The context writes the text object directly into the same MemoryStream; flushing
			// first keeps lines written here ahead of it, and popStream at the end restores the
			// context's previous stream.
			_writer.Flush();
			_info.rc.pushStream(_writer.BaseStream);

			float displacement_per_letter = 0;

			// Moves the origin to the text position inside a q; popTransform closes it after the
			// text object ends.
			translateTransformAndPush(text.getX() + displacement_per_letter, text.getY(), "text xy");
			r.establishFont(_info.rc, rgb);
			rgb.beginText(_info.rc);
			r.writeAsPDF(_info.rc, rgb, true, true, null, true);
			rgb.endText(_info.rc);

			popTransform(node);
			string decoration = text.getDecoration();
			if ("underline".Equals(decoration)) {
				FOColour oColour = null;
				int UL_position_width = 0;
				// Underline offset and thickness scale with the font size in points, and the
				// length is multiplied by 1000, so 12.5 becomes 12500.
				int UL_position = (int) (font.getUnderlineOffset() * data.font_size_pts);
				int UL_width = (int) (text.getLen() * 1000.0);
				int UL_thickness = (int) (font.getUnderlineThickness() * data.font_size_pts);

				translateTransformAndPush(text.getX() + displacement_per_letter, text.getY(), "underline xy");
				// A solid fill brush replaces any pen with a width-1 pen of the brush colour, so
				// the underline takes the fill colour.
				if (brush is IbexSolidBrush) {
					IbexSolidBrush sb = (IbexSolidBrush) brush;
					pen = new IbexPen(sb.getColor().value, 1.0f, 1, null, null, null, 0);
				}
				if (pen != null) {
					StringBuilder q = new StringBuilder();
					setStrokeColorOnly(q, pen);
					// Written through the context so the colour lands in order with the context's
					// own underline operators.
					_info.rc.write(q.ToString());
				}
				rgb.handleUnderline(_info.rc, 0, UL_position_width, UL_position, UL_width, UL_thickness, oColour);
				popTransform(node);
			}
			_info.rc.popStream();
		}


		#endregion
		/// <summary>
		/// Pushes a clip onto the current stack
		/// </summary>
		/// <param name="rect"></param>
		/// <returns></returns>
		public int pushClip(SvgRect rect) {
			// A null rectangle writes nothing and returns 0. Otherwise the clip is set inside a
			// new q and the top transform is pushed unchanged, so the caller's pop removes the
			// clip again.
			if (rect == null) {
				return 0;
			}
			StringBuilder b = new StringBuilder();
			b.Append(" ").Append("q").Append(" ");
			b.Append(round(rect.getX())).Append(" ");
			b.Append(round(rect.getY())).Append(" ");
			b.Append(round(rect.getWidth())).Append(" ");
			b.Append(round(rect.getHeight())).Append("  ");
			b.Append("re").Append(" ");
			b.Append("W").Append(" ");
			b.Append("n").Append(" ");
			write(b);
			_tstack.push(_tstack.peek());
			return 1;
		}
		/// <summary>
		/// Clip a path
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public int pushClip(IbexGraphicsPath path) {
			// Builds the outline like fillOrStrokePath but ends with W n, which clips with the
			// nonzero rule and paints nothing; text parts are logged and left out of the clip.
			// Returns 1 for the q it leaves open.
			StringBuilder b = new StringBuilder();
			GenericList lst = breakPathIntoSubsets(path);
			foreach (object x in lst) {
				if (x is GPRect) {
					appendPointsRect(b, (GPRect) x);
					continue;
				}
				if (x is GPCircle) {
					appendPointsCircle(b, (GPCircle) x);
					continue;
				}
				if (x is GPEllipse) {
					appendPointsEllipse(b, (GPEllipse) x);
					continue;
				}
				if (x is GPCurveTo) {
					appendPointsCurve(b, (GPCurveTo) x);
					continue;
				}
				if (x is GenericList) {
					appendPointsList(b, (GenericList) x);
					continue;
				}
				if (x is GPClosePath) {
					b.Append(" ").Append("h");
					continue;
				}
				if (x is GPText) {
					Logger.getLogger().info("using text as a clip-path is not supported");
					continue;
				}
			}
			write(" q ");
			write(b);
			write(" W n");
			{
				Transform orig = new Transform(_tstack.peek());
				_tstack.push(orig);
				return 1;
			}
		}

		public RenderingContext getRC() {
			return _info.rc;
		}

		#region images
		/// <summary>
		/// Renders an external SVG file onto a new layer in the output. 
		/// This could be called with something like 
		///    ReferenceExternalImage_Vector(_rc, img, SvgRect());
		/// </summary>
		/// <param name="pdf_rc">Rendering context</param>
		/// <param name="logical_image">Image to reference when called</param>
		/// <param name="dest_rect">The X and Y coordinates specify the location of the upper left corner of the <seealso cref="ibex4.destinations.pdf.XObject"/> in user space. 
		/// The width and height (or just width if no height specified) specify the size to paint the <seealso cref="ibex4.destinations.pdf.XObject"/> in user space units. Note that the specified width and height values are negated internally.
		/// </param>
		/// <param name="image_width_mps">Image width</param>
		/// <param name="image_height_mps">Image height</param>
		public void ReferenceExternalImage_Vector(RenderingContext pdf_rc, VectorImage logical_image, SvgRect dest_rect, int image_width_mps, int image_height_mps) {
			// The % lines are PDF comments that bracket this image's operators in the content
			// stream.
			write(" % graphics::ReferenceExternalImage_Vector++");
			if (pdf_rc == null || logical_image == null) {
				return;
			}
			// Ensure the XObject is created
			pdf_rc.createImageXObjectIfNeeded(logical_image);

			// Reference the image
			XObject x_object = logical_image.getXObject();
			if (x_object == null) {
				return;
			}
			StringBuilder buff = new StringBuilder();
			// Without a destination rectangle the image is drawn at the origin at scale 1 with a
			// flip height of 200.
			float outer_height = 200f;
			float dx = 0;
			float dy = 0;
			if (dest_rect != null) {
				outer_height = dest_rect.getHeight();
				dx = dest_rect.getX();
				dy = dest_rect.getY();
			}

			Transform prev = new Transform(1, 0, 0, 1, dx, dy);
			float xscale = 1.0f;
			float yscale = 1.0f;
			int vector_image_width = logical_image.getWidthMps();
			int vector_image_height = logical_image.getHeightMps();
			// The scale is the destination size in points times 1000 over the image size in
			// millipoints, so a 50 pt wide box for a 100000 mps image gives 0.5; a zero image size
			// leaves the scale at 1.
			if (vector_image_width != 0 && dest_rect != null) {
				xscale = ((float) (dest_rect.getWidth() * 1000.0)) / ((float) vector_image_width);
			}
			if (vector_image_height != 0 && dest_rect != null) {
				yscale = ((float) (dest_rect.getHeight() * 1000.0)) / ((float) vector_image_height);
			}
			prev.multiply((float) xscale, 0, 0, (float) yscale, 0, 0);
			prev.fixupExponents();

			// Flips the y axis with a shift of 1 across and the destination height up; the
			// placement matrix follows with dy negated because it now counts in the flipped
			// direction. Do paints the XObject and Q ends the level, so the transform stack is not
			// touched.
			buff.Append(" q 1 0 0 -1 1 ").Append(round(outer_height)).Append(" cm");
			write(buff.ToString());
			buff.Length = 0;
			buff.Append(" ");
			buff.Append(round(prev.m11)).Append(" ").Append(round(prev.m12)).Append(" "); // a, b
			buff.Append(round(prev.m21)).Append(" ").Append(round(prev.m22)).Append(" "); // c, d
			buff.Append(round(prev.dx)).Append(" ").Append(round(-prev.dy));
			buff.Append(" cm");
			write(buff.ToString());
			buff.Length = 0;
			buff.Append(" ").Append(" /").Append(x_object.getName().getValue()).Append(" Do Q ");
			write(buff.ToString());
			// Listing the XObject as a used resource lets the content refer to it by name.
			_info.resource_usage.add(Constants.RESOURCE_USAGE_XOBJECT, x_object);
			write(" % graphics::ReferenceExternalImage--");

			// store the image so it can be deallocated when rendering at the end of write_nested_svg_pages_and_images_if_any
			_nested_images.push_back(logical_image);

			// store the image so it can be flushed when rendering at the end of write_nested_svg_pages_and_images_if_any
			Catalog catalog = pdf_rc.getCatalog();
			if (catalog != null) {
				// The XObject and its additional objects are queued in the catalog's unwritten
				// objects; with no catalog or no list nothing is queued.
				GenericList unwritten_objects = catalog.getUnwrittenObjects();
				if (unwritten_objects != null) {
					unwritten_objects.push_back(new RenderedObject(pdf_rc, x_object));
					addUnwrittenAdditionalObjectsToCatalog(pdf_rc, catalog, x_object);
				}
			}
		}
		/// <summary>
		/// Renders an external Bitmap image onto a new layer in the output. 
		/// This could be called with something like 
		///    ReferenceExternalImage_Bitmap(_rc, img, SvgRect());
		/// </summary>
		/// <param name="pdf_rc">Rendering context</param>
		/// <param name="logical_image">Image to reference when called</param>
		/// <param name="dest_rect">
		/// The X and Y coordinates specify the location of the upper left corner of the <seealso cref="ibex4.destinations.pdf.XObject"/> in user space. 
		/// The width and height (or just width if no height specified) specify the size to paint the <seealso cref="ibex4.destinations.pdf.XObject"/> in user space units. Note that the specified width and height values are negated internally.
		/// </param>
		public void ReferenceExternalImage_Bitmap(RenderingContext pdf_rc, LogicalImage logical_image, SvgRect dest_rect) {
			write(" % graphics::ReferenceExternalImage_Bitmap++");
			if (pdf_rc == null || logical_image == null) {
				return;
			}
			// Ensure the XObject is created
			pdf_rc.createImageXObjectIfNeeded(logical_image);

			// Reference the image
			XObject x_object = logical_image.getXObject();
			if (x_object == null) {
				return;
			}
			StringBuilder buff = new StringBuilder();
			float width = 200f; // OK because scale takes place in the next cm
			float height = 200f; // OK because scale takes place in the next cm
			float dx = 0;
			float dy = 0;
			if (dest_rect != null) {
				width = dest_rect.getWidth();
				height = dest_rect.getHeight();
				dx = dest_rect.getX();
				dy = dest_rect.getY();
			}
			// PDF paints an image XObject into the unit square, so the second cm scales it to
			// width by height and places it at (dx, -dy) in the flipped space.
			buff.Append(" q 1 0 0 -1 1 ").Append(round(height)).Append(" cm");
			write(buff.ToString());
			buff.Length = 0;
			buff.Append(" ").Append(round(width)).Append(" 0 0 ").Append(round(height)).Append(" ").Append(round(dx)).Append(" ").Append(round(-dy)).Append(" cm");
			buff.Append(" /").Append(x_object.getName().getValue()).Append(" Do Q ");
			write(buff.ToString());
			_info.resource_usage.add(Constants.RESOURCE_USAGE_XOBJECT, x_object);

			// store the image so it can be deallocated when rendering at the end of write_nested_svg_pages_and_images_if_any
			_nested_images.push_back(logical_image);

			// store the image so it can be flushed when rendering at the end of write_nested_svg_pages_and_images_if_any
			Catalog catalog = pdf_rc.getCatalog();
			if (catalog == null) {
				return;
			}
			GenericList unwritten_objects = catalog.getUnwrittenObjects();
			if (unwritten_objects == null) {
				return;
			}
			unwritten_objects.push_back(new RenderedObject(pdf_rc, x_object));
			addUnwrittenAdditionalObjectsToCatalog(pdf_rc, catalog, x_object);
		}

		/// <summary>
		/// Adds additional objects to an XObject
		/// </summary>
		/// <param name="pdf_rc"></param>
		/// <param name="catalog"></param>
		/// <param name="x_object"></param>
		void addUnwrittenAdditionalObjectsToCatalog(RenderingContext pdf_rc, Catalog catalog, XObject x_object) {
			// Each additional object of the XObject, if any, is queued for output next to it.
			if (catalog == null) {
				return;
			}
			GenericList unwritten_objects = catalog.getUnwrittenObjects();
			if (unwritten_objects == null) {
				return;
			}
			GenericList additional_objects = x_object.getAdditionalObjects();
			if (additional_objects != null) {
				foreach (PDFObject pdfobj in additional_objects) {
					unwritten_objects.push_back(new RenderedObject(pdf_rc, pdfobj));
				}
			}
		}
		#endregion
		#region Viewbox fitting
		/// <summary>
		/// These helpers give one axis of the preserveAspectRatio translation: 0 for Min, half the
		/// spare room for Mid, all of it for Max. They are only called after the scale is made
		/// uniform, so scaling.x and scaling.y are equal and either gives the same result.
		/// </summary>
		float xMin(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling) {
			return 0;
		}
		float xMid(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling) {
			// Example: a 200 wide container and a 100 wide viewBox at scale 1 give 50.
			return (containing_rect.getWidth() - viewBox.width * scaling.x) / 2;
		}
		float xMax(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling) {
			return containing_rect.getWidth() - viewBox.width * scaling.y;
		}
		float yMin(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling) {
			return 0;
		}
		float yMid(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling) {
			return (containing_rect.getHeight() - viewBox.height * scaling.y) / 2;
		}
		float yMax(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling) {
			return containing_rect.getHeight() - viewBox.height * scaling.y;
		}
		/// <summary>
		/// Fills out_translate and out_scale for a viewBox in a container. An empty viewBox leaves
		/// translation 0 and scale 1. With align none the axes scale independently; otherwise meet
		/// takes the smaller scale and anything else the larger, used on both axes. Example:
		/// container 200x100, viewBox 100x100, xMidYMid meet gives scale 1 and translation (50, 0);
		/// slice gives scale 2 and translation (0, -50).
		/// </summary>
		void fitToViewBox(string align, string meet, SvgViewbox viewBox,
						  SvgRect containing_rect, SvgPoint out_translate, SvgPoint out_scale) {
			out_translate.x = 0;
			out_translate.y = 0;
			out_scale.x = 1;
			out_scale.y = 1;
			if (viewBox.getIsEmpty()) {
				return;
			}
			out_scale.x = containing_rect.getWidth() / viewBox.width;
			out_scale.y = containing_rect.getHeight() / viewBox.height;
			if (!"none".Equals(align)) {
				if ("meet".Equals(meet)) {
					out_scale.x = Math.Min(out_scale.x, out_scale.y);
				}
				else {
					out_scale.x = Math.Max(out_scale.x, out_scale.y);
				}
				out_scale.y = out_scale.x;
				// An align value matching none of the nine names keeps the uniform scale with no
				// translation.
				if ("xMinYMin".Equals(align)) {
					out_translate.x = xMin(viewBox, containing_rect, out_scale);
					out_translate.y = yMin(viewBox, containing_rect, out_scale);
					return;
				}
				if ("xMidYMin".Equals(align)) {
					out_translate.x = xMid(viewBox, containing_rect, out_scale);
					out_translate.y = yMin(viewBox, containing_rect, out_scale);
					return;
				}
				if ("xMaxYMin".Equals(align)) {
					out_translate.x = xMax(viewBox, containing_rect, out_scale);
					out_translate.y = yMin(viewBox, containing_rect, out_scale);
					return;
				}
				if ("xMinYMid".Equals(align)) {
					out_translate.x = xMin(viewBox, containing_rect, out_scale);
					out_translate.y = yMid(viewBox, containing_rect, out_scale);
					return;
				}
				if ("xMidYMid".Equals(align)) {
					out_translate.x = xMid(viewBox, containing_rect, out_scale);
					out_translate.y = yMid(viewBox, containing_rect, out_scale);
					return;
				}
				if ("xMaxYMid".Equals(align)) {
					out_translate.x = xMax(viewBox, containing_rect, out_scale);
					out_translate.y = yMid(viewBox, containing_rect, out_scale);
					return;
				}
				if ("xMinYMax".Equals(align)) {
					out_translate.x = xMin(viewBox, containing_rect, out_scale);
					out_translate.y = yMax(viewBox, containing_rect, out_scale);
					return;
				}
				if ("xMidYMax".Equals(align)) {
					out_translate.x = xMid(viewBox, containing_rect, out_scale);
					out_translate.y = yMax(viewBox, containing_rect, out_scale);
					return;
				}
				if ("xMaxYMax".Equals(align)) {
					out_translate.x = xMax(viewBox, containing_rect, out_scale);
					out_translate.y = yMax(viewBox, containing_rect, out_scale);
				}
			}
		}
		/// <summary>
		/// Translation is pushed before scale, so viewBox coordinates are scaled first and then
		/// shifted in container units. Returns the pushes made, 0 to 2, since a zero scale factor
		/// pushes nothing; the caller must pop that many. With render_results false it only fills
		/// the out values.
		/// </summary>
		public int fitToViewbox(Node element, SvgRect containing_rect, 
								SvgViewbox viewbox, SvgPoint out_translation, SvgPoint out_scaling, bool render_results) {

			PreserveAspectRatioProperty aspect_ratio = element.getPreserveAspectRatioProperty();
			string align = aspect_ratio.getAlign();
			string meet = aspect_ratio.getMeet();
			fitToViewBox(align, meet, viewbox, containing_rect, out_translation, out_scaling);
			int c = 0;
			if (render_results) {
				c += translateTransformAndPush(out_translation.x, out_translation.y, "fitToViewbox");
				c += scaleTransform(out_scaling.x, out_scaling.y);
			}
			return c;
		}

		#endregion
		#region pens
		/// <summary>
		/// Sets the stroke color for an IbexPen
		/// </summary>
		/// <param name="exec"></param>
		/// <param name="pen"></param>
		public void setStrokeColor(StringBuilder exec, ibex4.svg.pens.IbexPen pen) {
			// Strokes thinner than 1e-05 append nothing at all, so the S that follows uses
			// whatever stroke state is already in effect.
			float lineWidth = pen.getStrokeWidth();
			if (lineWidth < 1e-05) {
				return;
			}
			// Missing colour components default to 0, giving black, and a fourth component
			// overrides the pen's stroke opacity.
			float[] c = PDFColorFactory.getColorVector(_info.rc, pen.getColor());
			float r = 0;
			float g = 0;
			float b = 0;
			float opacity = pen.getStrokeOpacity();
			if (c != null) {
				if (c.Length > 0) {
					r = (float) c[0];
				}
				if (c.Length > 1) {
					g = (float) c[1];
				}
				if (c.Length > 2) {
					b = (float) c[2];
				}
				if (c.Length > 3) {
					opacity = (float) c[3];
				}
			}
			appendOpacity(exec, opacity, true);
			exec.Append(" ").Append(round(r));
			exec.Append(" ").Append(round(g));
			exec.Append(" ").Append(round(b));
			exec.Append(" ").Append("RG");
			exec.Append(" ").Append(round(lineWidth));
			exec.Append(" ").Append("w");
			float[] dash_array = pen.getDashArray();
			// Dash lengths are written in pairs with a phase of 0; arrays shorter than two entries
			// leave the dash pattern unchanged.
			if (dash_array != null) {
				if (dash_array.Length >= 2) {
					exec.Append(" ").Append("[");
					for (int i = 0; i < dash_array.Length; i += 2) {
						exec.Append(" ").Append(round(dash_array[i]));
						exec.Append(" ").Append(round(dash_array[i + 1]));
					}
					exec.Append("]").Append(" ").Append("0");
					exec.Append(" ").Append("d");
				}
			}
			string linecap = pen.getLineCap();
			// Line cap and join map to PDF codes: round is 1, square or bevel 2, any other value
			// 0; a null value writes nothing.
			if (linecap != null) {
				if (Constants.ATTRIBUTE_STROKE_LINECAP_ROUND == linecap) {
					exec.Append(" ").Append("1");
					exec.Append(" ").Append("J");
				}
				else if (Constants.ATTRIBUTE_STROKE_LINECAP_SQUARE == linecap) {
					exec.Append(" ").Append("2");
					exec.Append(" ").Append("J");
				}
				else {
					// default to Constants.ATTRIBUTE_STROKE_LINECAP_BUTT
					exec.Append(" ").Append("0");
					exec.Append(" ").Append("J");
				}
			}
			string linejoin = pen.getLineJoin();
			if (linejoin != null) {
				if (Constants.ATTRIBUTE_STROKE_LINEJOIN_ROUND == linejoin) {
					exec.Append(" ").Append("1");
					exec.Append(" ").Append("j");
				}
				else if (Constants.ATTRIBUTE_STROKE_LINEJOIN_BEVEL == linejoin) {
					exec.Append(" ").Append("2");
					exec.Append(" ").Append("j");
				}
				else {
					// default to Constants.ATTRIBUTE_STROKE_LINEJOIN_MITER
					exec.Append(" ").Append("0");
					exec.Append(" ").Append("j");
				}
			}
			// The miter limit is always written, whatever the join.
			float miterlimit = pen.getMiterLimit();
			exec.Append(" ").Append(round(miterlimit));
			exec.Append(" ").Append("M");
		}
		/// <summary>
		/// Sets the stroke color for an IbexPen
		/// </summary>
		/// <param name="exec"></param>
		/// <param name="pen"></param>
		public void setStrokeColorOnly(StringBuilder exec, ibex4.svg.pens.IbexPen pen) {
			// Writes only colour and opacity, with no width, dash, cap or join; the underline in
			// fillOrDrawText uses it. Unlike setStrokeColor it writes the colour even for
			// zero-width pens.
			float[] c = PDFColorFactory.getColorVector(_info.rc, pen.getColor());
			float r = 0;
			float g = 0;
			float b = 0;
			float opacity = pen.getStrokeOpacity();
			if (c != null) {
				if (c.Length > 0) {
					r = (float) c[0];
				}
				if (c.Length > 1) {
					g = (float) c[1];
				}
				if (c.Length > 2) {
					b = (float) c[2];
				}
				if (c.Length > 3) {
					opacity = (float) c[3];
				}
			}
			appendOpacity(exec, opacity, true);
			exec.Append(" ").Append(round(r));
			exec.Append(" ").Append(round(g));
			exec.Append(" ").Append(round(b));
			exec.Append(" ").Append("RG ");
		}
		#endregion

		#region gradients
		void setFillColorOnce_Radial(StringBuilder exec, IbexRadialGradientBrush brush, SvgRect rect) {
			// userSpaceOnUse coordinates are used as given; any other units value is handled as
			// objectBoundingBox, where they are fractions of the path's box.
			if (Constants.ATTRIBUTE_GRADIENTUNITS_USERSPACEONUSE == brush.getGradientUnits()) {
				setFillColorOnce_Radial_userSpaceOnUse(exec, brush, rect);
				return;
			}
			setFillColorOnce_Radial_objectBoundingBox(exec, brush, rect);
		}
		/// <summary>
		/// Maps both axis end points through the brush's gradientTransform; without one the
		/// coordinates stay as they are.
		/// </summary>
		void applyGradientTransform(IbexLinearGradientBrush brush, AxialCoordinates coords) {
			if (brush.gradientTransform != null) {
				SvgMatrix m = brush.gradientTransform.getMatrix();
				SvgPoint p1 = new SvgPoint(coords.x1, coords.y1);
				m.transformPoint(p1);
				coords.x1 = p1.x;
				coords.y1 = p1.y;
				SvgPoint p2 = new SvgPoint(coords.x2, coords.y2);
				m.transformPoint(p2);
				coords.x2 = p2.x;
				coords.y2 = p2.y;
			}
		}
		/// <summary>
		/// Only the focus and centre are transformed; the radius cr is left as it was.
		/// </summary>
		void applyGradientTransform(IbexRadialGradientBrush brush, RadialCoordinates coords) {
			if (brush.gradientTransform != null) {
				SvgMatrix m = brush.gradientTransform.getMatrix();
				SvgPoint p = new SvgPoint(coords.fx, coords.fy);
				m.transformPoint(p);
				coords.fx = p.x;
				coords.fy = p.y;
				p = new SvgPoint(coords.cx, coords.cy);
				m.transformPoint(p);
				coords.cx = p.x;
				coords.cy = p.y;
			}
		}
		/// <summary>
		/// Without a catalog or without colours no pattern is made and the fill colour is left as
		/// it was.
		/// </summary>
		void setFillColorOnce_Radial_userSpaceOnUse(StringBuilder exec, IbexRadialGradientBrush brush, SvgRect rect) {
			Catalog catalog = _info.rc.getCatalog();
			if (catalog == null) {
				return;
			}
			SvgColorBlend paint = brush.getColorBlend();
			if (paint == null || GenericList.empty(paint.colors)) {
				return;
			}
			RadialCoordinates c = new RadialCoordinates();
			c.fx = brush.fx;
			c.fy = brush.fy;
			c.cx = brush.cx;
			c.cy = brush.cy;
			c.cr = brush.r;
			GenericList stops = new GenericList();
			GenericList colors = new GenericList();
			// Stops take the positions of interior colours only, skipping the first and last;
			// positions 0, 0.3, 0.7, 1 give stops 0.3 and 0.7. The full positions list is passed
			// separately.
			for (int i = 0; i < paint.colors.size(); i++) {
				FOColour color = (FOColour) paint.colors.getAt(i);
				colors.push_back(color);
				if (i > 0 && i < paint.positions.size() - 1) {
					stops.push_back(paint.positions.getAt(i));
				}
			}
			applyGradientTransform(brush, c);
			// A brush opacity other than 1 gets its own graphics state, whose number the pattern
			// carries; 0 means none.
			int gstate_number = 0;
			if (brush.opacity != 1.0f) {
				gstate_number = createOpacityExtGState(brush.opacity);
			}
			ComplexPattern pattern = catalog.createNewRadialGradient(_info.resource_usage,
																	 colors,
																	 stops,
																	 c,
																	 paint.positions,
																	 gstate_number);
			// PDF patterns are defined against the default coordinate space rather than the
			// current cm, so the tracked transform is handed to the pattern to line it up with the
			// current user space.
			pattern.setCumulativeTransformFromSVGBase(_tstack.peek());
			addPattern(pattern);
			// /Pattern cs selects the pattern colour space for filling, and scn then selects this
			// pattern as the fill colour.
			exec.Append(" /Pattern cs % select non-stroking color space\n");
			exec.Append(" /" + pattern.getNamedPDFObjectName() + " scn % select non-stroking color space\n");
		}
		void setFillColorOnce_Radial_objectBoundingBox(StringBuilder exec, IbexRadialGradientBrush brush, SvgRect rect) {
			SvgColorBlend paint = brush.getColorBlend();
			if (paint == null || GenericList.empty(paint.colors)) {
				return;
			}
			RadialCoordinates c = new RadialCoordinates();
			GenericList stops = new GenericList();
			GenericList colors = new GenericList();
			for (int i = 0; i < paint.colors.size(); i++) {
				FOColour color = (FOColour) paint.colors.getAt(i);
				colors.push_back(color);
				if (i > 0 && i < paint.positions.size() - 1) {
					stops.push_back(paint.positions.getAt(i));
				}
			}
			// Bounding-box units scale fractions by the path's box: x 10, width 100 and cx 0.5
			// give 60. The radius scales with the width only, so r 0.5 on a 100 by 40 box is 50.
			c.fx = rect.getX() + rect.getWidth() * brush.fx;
			c.fy = rect.getY() + rect.getHeight() * brush.fy;
			c.cx = rect.getX() + rect.getWidth() * brush.cx;
			c.cy = rect.getY() + rect.getHeight() * brush.cy;
			c.cr = rect.getWidth() * brush.r;
			Catalog catalog = _info.rc.getCatalog();
			if (catalog == null) {
				return;
			}
			applyGradientTransform(brush, c);
			int gstate_number = 0;
			if (brush.opacity != 1.0f) {
				gstate_number = createOpacityExtGState(brush.opacity);
			}
			ComplexPattern pattern = catalog.createNewRadialGradient(_info.resource_usage,
																	 colors,
																	 stops,
																	 c,
																	 paint.positions,
																	 gstate_number);
			pattern.setCumulativeTransformFromSVGBase(_tstack.peek());
			addPattern(pattern);
			exec.Append(" /Pattern cs % select non-stroking color space\n");
			exec.Append(" /" + pattern.getNamedPDFObjectName() + " scn % select non-stroking color space\n");
		}
		void setFillColorOnce_Linear(StringBuilder exec, IbexLinearGradientBrush brush, SvgRect rect) {
			if (Constants.ATTRIBUTE_GRADIENTUNITS_USERSPACEONUSE == brush.getGradientUnits()) {
				setFillColorOnce_Linear_userSpaceOnUse(exec, brush, rect);
				return;
			}
			setFillColorOnce_Linear_objectBoundingBox(exec, brush, rect);
		}
		void setFillColorOnce_Linear_userSpaceOnUse(StringBuilder exec, IbexLinearGradientBrush brush, SvgRect rect) {
			SvgColorBlend paint = brush.getColorBlend();
			if (paint == null || GenericList.empty(paint.colors)) {
				return;
			}
			AxialCoordinates c = new AxialCoordinates(brush);
			GenericList stops = new GenericList();
			GenericList colors = new GenericList();
			for (int i = 0; i < paint.colors.size(); i++) {
				FOColour color = (FOColour) paint.colors.getAt(i);
				colors.push_back(color);
				if (i > 0 && i < paint.positions.size() - 1) {
					stops.push_back(paint.positions.getAt(i));
				}
			}
			Catalog catalog = _info.rc.getCatalog();
			if (catalog == null) {
				return;
			}
			// The brush's own end points are used directly in user space.
			c.x1 = brush.x1;
			c.x2 = brush.x2;
			c.y1 = brush.y1;
			c.y2 = brush.y2;
			applyGradientTransform(brush, c);
			int gstate_number = 0;
			if (brush.opacity != 1.0f) {
				gstate_number = createOpacityExtGState(brush.opacity);
			}
			ComplexPattern pattern = catalog.createNewLinearGradient(_info.resource_usage,
																	 colors,
																	 stops,
																	 c,
																	 paint.positions,
																	 gstate_number);
			pattern.setCumulativeTransformFromSVGBase(_tstack.peek());
			addPattern(pattern);
			exec.Append(" /Pattern cs % select non-stroking color space\n");
			exec.Append(" /" + pattern.getNamedPDFObjectName() + " scn % select non-stroking color space\n");
		}
		void setFillColorOnce_Linear_objectBoundingBox(StringBuilder exec, IbexLinearGradientBrush brush, SvgRect rect) {
			SvgColorBlend paint = brush.getColorBlend();
			if (paint == null || GenericList.empty(paint.colors)) {
				return;
			}
			AxialCoordinates c = new AxialCoordinates(brush);
			GenericList stops = new GenericList();
			GenericList colors = new GenericList();
			for (int i = 0; i < paint.colors.size(); i++) {
				FOColour color = (FOColour) paint.colors.getAt(i);
				colors.push_back(color);
				if (i > 0 && i < paint.positions.size() - 1) {
					stops.push_back(paint.positions.getAt(i));
				}
			}
			Catalog catalog = _info.rc.getCatalog();
			if (catalog == null) {
				return;
			}
			// Fractions become user-space points in the path's box, so x 10, width 100, x1 0 and
			// x2 1 give 10 and 110.
			c.x1 = rect.getX() + rect.getWidth() * brush.x1;
			c.x2 = rect.getX() + rect.getWidth() * brush.x2;
			c.y1 = rect.getY() + rect.getHeight() * brush.y1;
			c.y2 = rect.getY() + rect.getHeight() * brush.y2;
			applyGradientTransform(brush, c);
			int gstate_number = 0;
			if (brush.opacity != 1.0f) {
				gstate_number = createOpacityExtGState(brush.opacity);
			}
			ComplexPattern pattern = catalog.createNewLinearGradient(_info.resource_usage,
																	 colors,
																	 stops,
																	 c,
																	 paint.positions,
																	 gstate_number);
			// As with the other gradients, the pattern is tied to the current tracked transform.
			Transform orig = new Transform(_tstack.peek());
			pattern.setCumulativeTransformFromSVGBase(orig);
			addPattern(pattern);
			exec.Append(" /Pattern cs % select non-stroking color space\n");
			exec.Append(" /" + pattern.getNamedPDFObjectName() + " scn % select non-stroking color space\n");
		}
        #endregion
    }

    #endregion
}
