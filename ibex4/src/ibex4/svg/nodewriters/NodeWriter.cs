using System;

using ibex4.svg.nodes;
using ibex4.svg.paths;
using ibex4.svg.brushes;
using ibex4.svg.pens;
using ibex4.logging;
using ibex4.utils.helpers;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// after surfing the web for a while, I got the idea for node-writers 
	/// from the svgrendering engine for java (wiki.apache.org/xmlgraphics)
	/// the names are ideas I got from that and also from the original specifications.
	/// 
	/// notes:
	///  the node writers can have two main modes of operation:
	///  1 - write them very simply and copy the information from a GraphicsPath class
	///      simply (this should be the case for ellipses, lines etc.)
	///  2 - write the body of the element in complex ways like <line>
	///      writing creates and ibex4.svg.paths that describe the node and then you
	///      can apply brushes and pens to an the graphicspath destiation class
	///      afterwards this works well for things like surfaces which are
	///      very specialised ( for example <text> with some string content will
	///      draw the object in 1 - writers out because individual letters
	///      will already be modified or positioned via their own nodes)
	/// </summary>
	internal abstract class NodeWriter
	{
		/// <summary>
		/// Count of renderer pushes made for the node being written; it is incremented by
		/// pushTransform and clip, and drained back to zero before write returns.
		/// </summary>
		protected int _pop_count;

		/// <summary>
		/// Order matters: the transform and clip are pushed first so that the body and the children
		/// both draw inside them, and every push is popped afterwards, one pop for each counted
		/// push.
		/// </summary>
		public virtual void write(SvgRenderer rend, Node node, int z_index, bool first_pass)
		{
			if (node.getSupportsTransform())
				_pop_count += rend.pushTransform(node);

			_pop_count += clip(rend, node);                                                  

			write_body(rend, node, z_index);
			if (!"none".Equals(node.getString("display")))
				write_children(rend, node, z_index, first_pass);

			// The pop loop uses the counts returned by the push calls, so each push method must
			// report exactly how many states it pushed.
			while (_pop_count > 0)
			{
				rend.popTransform(node);
				_pop_count--;
			}
		}

		protected bool getIsHidden(Node node)
		{
			string visibility = node.getString("visibility");
			string display = node.getString("display");

			// The node is hidden when visibility is "hidden" or display is "none"; a null value
			// for either attribute counts as not hidden.
			bool hidden = ("hidden".Equals(visibility) == true || "none".Equals(display));
			return hidden;
		}

		protected IbexPen getStandardPen(Node node)
		{
			return PenFactory.make(node, "stroke", "stroke-opacity");
		}
		protected IIbexBrush getStandardBrush(Node node)
		{
			IIbexBrush brush = BrushFactory.make(node, "fill", "fill-opacity");
			return brush;
		}

		/// <summary>
		/// Group and anchor writers return null so write_body neither fills nor strokes them; other
		/// writers return an empty path unless they override this method.
		/// </summary>
		public virtual IbexGraphicsPath getGraphicsPath(ibex4.renderer.RenderingContext rc, Node node)
		{
			if (this is GNodeWriter || this is ANodeWriter)
				return null;

			IbexGraphicsPath path = new IbexGraphicsPath();
			return path;
		}

		public void write_body(SvgRenderer rend, Node node, int z_index)
		{
			// nodes that are the parent of clippath
			// should not be drawn
			// <clipPath clip-rule="nonzero | evenodd | inherit">
			// clipPath element may also include the 
			// following attributes: conditional 
			// processing attributes, core attributes 
			// (id, xml:base, xml:lang and xml:space), 
			// graphical event attributes, and presentation 
			// attributes: clip-path, color-profile, 
			// color-rendering, color-interpolation, 
			// color-interpolation-filters, display, style, 
			// solid-color, solid-opacity
			// and externalResourcesRequired
			if (node.getParentNode() is ClipPathNode)
				return;

			// The same tree is written once per z-index, and a node draws its own body only on the
			// pass that matches its own z-index.
			int my_z_index = node.getZIndex();
			if (my_z_index != z_index)
				return;

			if (getIsHidden(node))
				return;

			ibex4.renderer.RenderingContext rc = rend.getRC();
			IbexGraphicsPath path = getGraphicsPath(rc, node);
			if (path != null)
			{
				// cannot fill a line node ( it has no rect )
				if (!(node is LineNode))
				{
					// A tspan is passed as true to fillPath and strokePath, while every other node
					// is passed as false.
					IIbexBrush brush = getStandardBrush(node);
					if (brush != null)
						rend.fillPath(node, brush, path, (node is TSpanNode) ? true : false);
				}

				IbexPen pen = getStandardPen(node);
				if (pen != null)
				{
					rend.strokePath(node, pen, path, (node is TSpanNode) ? true : false);
				}
			}

			// some specialised nodes like line node have markers
			// these are drawn afterwards
			if (node is IMarkerHost)
			{
				// Markers are drawn after the fill and stroke so that they appear on top of the
				// host shape; this also happens when the path is null.
				write_Markers(rend, node, z_index);
			}
		}

		/// <summary>
		/// virtual function which most node-writers use to 
		/// write their child nodes to the destination file
		/// </summary>
		public virtual void write_children(SvgRenderer rend, Node node, int z_index, bool first_pass)
		{
			if (node.getSupportsChildren())
			{
				NodeWriterFactory.write(rend, node.getChildren(), z_index, first_pass);
			}
		}

		/// <summary>
		/// this method will clip child-nodes using the 'clip-path'
		/// 'overflow' methods
		/// </summary>
		/// <param name="rend"></param>
		/// <param name="node"></param>
		protected int clip(SvgRenderer rend, Node node)
		{
			// for all nodes the overflow tag
			// if present can clip the view that 
			// a child node will have, it works
			// via the pushClip method in the renderer
			int pops = 0;
			// Overflow clipping applies only to viewport-like elements, and it needs both an
			// overflow value and a clip property.
			if (node is SvgNode || node is MarkerNode || node is SymbolNode || node is PatternNode)
			{
				string overflow = node.getString("overflow");
				properties.ClipProperty clip = node.getClipProperty();
				if (overflow != null && clip != null)
				{
					if (overflow == "hidden" || overflow == "scroll")
					{
						// in this case we need to clip the svg
						// node (which is the base node for the root 
						// of this file) or other elements such as
						// <symbol> and <marker>
						// pattern is also a viewport, not listed above
						// because it has its own clipping function


						// their viewport is already specified however
						SvgRect clip_rect = SvgRect.Empty;
						// With an auto clip, only the root svg node has a rectangle, which is its
						// viewport; for the other viewport elements the rectangle stays empty, so
						// no clip is pushed.
						if (clip.getIsRect())
						{
							clip_rect = clip.getRect();
						}
						else if (clip.getIsAuto())
						{
							// in this case the clip rect is the same as
							// the viewport details.
							if (node is SvgNode)
							{
								SvgNode top_node = (SvgNode)node;
								SvgRect vp = top_node.getViewport();

								clip_rect = vp;
							}
							else if (!(node is SvgNode) && !(node is SymbolNode))
							{
								// could mean no clip for marker/pattern?
							}
						}

						// go ahead and clip if neccesary
						if (clip_rect != SvgRect.Empty)
						{
							pops += rend.pushClip(clip_rect);
						}
					}
				}
			}


			// for all valid nodes we must determine whether they 
			// have a clippath node which will define the clipping region
			// it can refer to the same tree tho...
			if (node.getIsGraphicsElement() || node.getIsContainerElement())
			{
				properties.ClipPathProperty clip_path = node.getClipPathProperty();
				if (clip_path != null && clip_path.getIsUri())
				{
					string uri = clip_path.getUri();
					ClipPathNode clip_node = node.getInfo().tree.findClipPath(uri);
					if (clip_node != null)
					{
						// The clip region is the union of the outlines of every child of the
						// referenced clipPath; an empty clipPath pushes nothing.
						ibex4.collections.GenericList list = clip_node.getChildren();
						if (ibex4.collections.GenericList.empty(list) == false)
						{
							IbexGraphicsPath clip = new IbexGraphicsPath();

							foreach (Node child in list)
							{
								rend.appendPoints(clip, child);
							}

							if (node.getSupportsTransform())
							{
								pops += rend.pushClip(clip);
							}
							else
							{
								pops += rend.pushClip(clip);
							}
						}
					}
				}
			}

			return pops;
		}


		private void write_Markers(SvgRenderer rend, Node node, int z_index)
		{
			// Markers need both an IMarkerHost and a tree in which to look up the marker urls by
			// name.
			if (node == null || node is IMarkerHost == false)
				return;

			string marker_start_url = node.getMarkerStart().getUrl();
			string marker_mid_url = node.getMarkerMid().getUrl();
			string marker_end_url = node.getMarkerEnd().getUrl();

			string[] urls = { marker_start_url, marker_mid_url, marker_end_url };
			marker_position[] positions = 
			{ 
				marker_position.start, 
				marker_position.mid, 
				marker_position.end 
			};


			SvgInfo info = node.getInfo();
			if (info == null || info.tree == null)
				return;


			for (int i = 0; i < urls.Length; i++)
			{
				string url = urls[i];
				// A null url or the value "none" means no marker at that position; a url that
				// cannot be found is logged and skipped.
				if (url == null || url.Equals("none"))
					continue;

				MarkerNode marker_node = info.tree.findMarker(url);
				if (marker_node == null)
				{
					Logger.getLogger().warning("could not find marker for \"" + url + "\"");
					continue;
				}

				
				paintMarker(rend, (IMarkerHost) node, marker_node, positions[i], z_index);
			}
		}


		/// <summary>
		/// paints a marker for the given host node at the start, mid or end position
		/// </summary>
		/// <param name="start_mid_end"></param>
		public void paintMarker(SvgRenderer rend, IMarkerHost host_node, MarkerNode marker_node, marker_position start_mid_end, int z_index)
		{
			// A null placement point means the host has no such position, and in that case the
			// marker is not drawn.
			SvgPoint position = host_node.getMarkerPlacementPoint(rend.getRC(), start_mid_end);
			if (position == null)
				return;

			int pops = 0;
			// The transforms build up in this order: translate to the point, rotate, scale by
			// stroke width, fit to the viewbox, then offset by -refX/-refY. Each step works in the
			// coordinates left by the previous one.
			pops += rend.translateTransform(position);


			// next, work out the orient angle for the node.
			properties.OrientProperty orient = marker_node.getOrientProperty();
			float angle = 0;
			// With auto orient, the mid position keeps an angle of 0, because only the start and
			// end angles are taken from the host.
			if (orient.getIsAuto())
			{
				if (start_mid_end == marker_position.end)
				{
					angle = host_node.getOrientEndAngle();
				}
				else if (start_mid_end == marker_position.start)
				{
					angle = host_node.getOrientStartAngle();
				}
			}
			else
			{
				angle = orient.getAngle();
			}
			SvgTransform rotate_transform = new SvgTransform();
			rotate_transform.setRotate(angle);
			pops += rend.pushTransform(rotate_transform, marker_node);


			// handle markerUnits
			string marker_units = marker_node.getStringInherited("markerUnits", "strokeWidth");
			if ("strokeWidth".Equals(marker_units))
			{
				Node nd = (Node)host_node;
				float stroke_width = nd.getStrokeWidth();
				// A stroke width of about zero would scale the marker to nothing, so it is treated
				// as 1.
				if (Math.Abs(stroke_width) < 0.00001)
				{
					Logger.getLogger().info("host stroke width too small processing marker");
					stroke_width = 1;
				}

				// With a stroke width of 2, the marker content is drawn at twice its size.
				pops += rend.scaleTransform(stroke_width, stroke_width);
			}


			// check for viewbox of the marker node....
			SvgPoint viewport_point = new SvgPoint();
			SvgPoint point_constant = new SvgPoint();

			if (marker_node.getHasViewbox())
			{
				SvgViewbox viewbox = marker_node.getViewBox();

				// marker has a <markerwidth> and <markerheight> which can override
				// the width and height of the box.
				float width = marker_node.getMarkerWidth();
				float height = marker_node.getMarkerHeight();
				SvgRect clip_rect = new SvgRect(0, 0, width, height);
				pops += rend.fitToViewbox(marker_node, clip_rect, viewbox, viewport_point, point_constant, true);
			}


			// next we must manually offset the marker according to ref_x and ref_y
			// we also adjust as needed according to markerUnits.
			float ref_x = marker_node.getRefX();
			float ref_y = marker_node.getRefY();

			pops += rend.translateTransformAndPush(-ref_x, -ref_y, "marker");

			// at this point we have offset the marker to an initial position
			// and need to apply orient and markerUnits to change it. Then 
			// just draw it....
			NodeWriter marker_node_writer = NodeWriterFactory.getWriter(marker_node);
			if (marker_node_writer != null)
			{
				// Only the marker's children are written, never the marker body; the marker has no
				// path of its own.
				marker_node_writer.write_children(rend, marker_node, z_index, false);
			}


			// These pops undo only the pushes made in this method, so the host's own _pop_count is
			// left untouched.
			while (pops > 0)
			{
				rend.popTransform((Node)host_node);
				pops--;
			}
		}
	}
}
