using System;

using ibex4.collections;
using ibex4.logging;
using ibex4.svg.nodes;
using ibex4.svg.paths;
using ibex4.utils.helpers;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// impmentation of node-writer for svg:text
	/// </summary>
	internal class TextNodeWriter : NodeWriter
	{

		/// <summary>
		/// this function goes through all the <text> elements in node and 
		/// makes all xlink:href="" sublinks/references point to the correct 
		/// sections (i.e. in the order they appear in document)
		/// </summary>
		/// <param name="node"></param>
		private void expandTrefElements(TextNode node)
		{
			// The tref children are replaced in place by their expanded lists, and all other
			// children keep their order.
			GenericList old_list = node.getChildren();
			if (GenericList.empty(old_list))
				return;

			GenericList return_list = new GenericList();
			foreach (Node child in old_list)
			{
				if (child is TRefNode)
				{
					GenericList child_list = expandTrefElement((TRefNode)child);
					if (!GenericList.empty(child_list))
					{
						return_list.add_range(child_list);
					}
				}
				else
				{
					return_list.push_back(child);
				}
			}

			// replace the list...
			old_list.clear();
			old_list.add_range(return_list);
		}

		/// <summary>
		/// expands and returns a refernece element (i.e. a common list of child tspan nodes) 
		/// </summary>
		/// <param name="node"></param>
		private GenericList expandTrefElement(TRefNode node)
		{
			GenericList new_list = new GenericList();

			string xlink = node.getString("xlink:href");
			if (xlink == null)
				return new_list;

			xlink = StringHelper.removeLeading(xlink, "#");
			if (xlink.Length == 0)
				return new_list;


			bool found = false;
			SvgInfo info = node.getInfo();
			if (info != null)
			{
				SvgTree tree = info.tree;
				if (tree != null)
				{
					TextNode tn = tree.findTextNode(xlink);
					if (tn != null)
					{
						GenericList tren_childs = tn.getChildren();
						if (GenericList.empty(tren_childs))
							return new_list;

						// the text node contains the clones/links we want...
						foreach (Node trc in tren_childs)
						{
							if (trc is TSpanNode)
							{
								TSpanNode tspan = (TSpanNode)trc;
								TSpanNode copy = new TSpanNode();
								// The copies made here are added to new_list in document order.
								copy.append(tspan.getBuffer());
								new_list.push_back(copy);
							}
						}

						found = true;
					}
				}
			}


			if (found == false)
			{
				Logger.getLogger().warning("failed to find text node for xlink:href=\"" + xlink + "\"");
			}
			
			return new_list;
		}

		/// <summary>
		/// this function will go through a series of child nodes
		/// in a <text> element and assign them generated 
		/// x and y values
		/// </summary>
		/// <param name="node"></param>
		private void positionChildren(TextNode node)
		{
			ibex4.renderer.RenderingContext rc = node.getInfo().rc;

			// position all childs offset from starting point
			GenericList child_list = node.getChildren();
			if (GenericList.empty(child_list))
				return;

			// insertion_point is shared and changes from span to span, so each span without its
			// own x or y continues where the previous span's text ended.
			SvgPoint insertion_point = new SvgPoint(node.getX(), node.getY());
			foreach (Node child_node in child_list)
			{
				if (child_node is TSpanNode)
				{
					TSpanNode child_tspan = (TSpanNode)child_node;
					positionChild(rc, node, child_tspan, insertion_point);
				}
			}
		}

		public void positionChild(ibex4.renderer.RenderingContext rc, TextNode text_node, TSpanNode tspan, SvgPoint text_insert_point)
		{
			// handle the x component
			if (tspan.getHasX())
				text_insert_point.x = tspan.getX();

			// handle the y component
			if (tspan.getHasY())
				text_insert_point.y = tspan.getY();

			// relative offsets
			if (tspan.getHasDX())
				text_insert_point.x += tspan.getDX();

			if (tspan.getHasDY())
				text_insert_point.y += tspan.getDY();


			// value of baseline shift
			float root_y_displacement = getBaselineShift(rc, text_node);
			float text_y_displacement = getBaselineShift(rc, tspan);

			// so the text is written from the bottom left adjust the path
			// accordinly
			text_insert_point.y -= root_y_displacement;
			text_insert_point.y -= text_y_displacement;

			// set the text insertion point
			tspan.setCalculatedInsertionPoint(text_insert_point.x, text_insert_point.y);

			text_insert_point.y += root_y_displacement;
			text_insert_point.y += text_y_displacement;


			// calculate the advance of the text insert point according to the contents 
			// and state of the base text node
			float lengthMps = IbexGraphicsPath.measureTextMps(rc, tspan, tspan.getBuffer());
			tspan.setCalculatedLengthMps(lengthMps);

			// units are 0.001th of a millimetre, so set in SvgPoint coordinates
			lengthMps *= 0.001f;
			text_insert_point.x += lengthMps;
		}

		/// <summary>
		/// returns the y-offset for this node if the text-shift css property
		/// has been applied
		/// </summary>
		/// <param name="node"></param>
		private float getBaselineShift(ibex4.renderer.RenderingContext rc, Node node)
		{
			string shift = node.getString("baseline-shift", "baseline");
			// A missing attribute or "baseline" returns 0 without looking up any font.
			if (shift == null || shift.Equals("baseline"))
				return 0;
			shift = shift.Trim();

			// we require the font size in points
			SvgFontData font_info = new SvgFontData();

			if (node is TextNode)
			{
				SvgRenderer.getFontHandle(rc, node, font_info);
			}
			else if (node is TSpanNode)
			{
				// find the first ancestor that is a text node
				TextNode root_node = null;
				// A tspan takes its font size from its nearest text ancestor; if it has none, the
				// shift is 0.
				Node nd = node.getParentNode();
				while (nd != null)
				{
					if ((nd is TextNode) == true)
					{
						root_node = (TextNode)nd;
						break;
					}
					nd = nd.getParentNode();
				}
				if (root_node == null)
					return 0;

				SvgRenderer.getFontHandle(rc, (Node)root_node, font_info);
			}
			else
			{
				return 0;
			}



			float font_size = font_info.font_size_pts;
			float offset = 0;

			if (shift.EndsWith("%"))
			{
				shift = StringHelper.removeLast(shift, 1);
				float factor = SvgRect.parseToFloat(shift) / 100;
				// The font size is in points; for example, "50%" at 10pt gives an offset of 5, and
				// "sub" at 10pt gives -6.
				offset = factor * font_size;
			}
			else if (shift.Equals("sub"))
			{
				offset = -(0.6f * font_size);
			}
			else if (shift.Equals("super"))
			{
				offset = +(0.6f * font_size);
			}
			else if (shift.Equals("baseline"))
			{
				offset = 0;
			}
			else
			{
				// Any other value is read as a plain number and is not scaled by the font size.
				offset = SvgRect.parseToFloat(shift);
			}

			return offset;
		}

		/// <summary>
		/// specialcase of the node-writer framework for svg:text element
		/// </summary>
		public override void write(SvgRenderer rend, Node node, int z_index, bool first_pass)
		{
			// The order matters: trefs are expanded before normalising, and spans are positioned
			// before anchoring, because the anchoring step uses the lengths that positioning
			// stores.
			if (node.getSupportsTransform())
				_pop_count += rend.pushTransform(node);

			
			TextNode text_node = (TextNode) node;

			// 0) clip the element 
			_pop_count += clip(rend, node);

			// 1) re-structure any <tref> elements inside this <text>
			expandTrefElements(text_node);

			// 2) normalise the contents of this node and its child <tspan>
			text_node.normalise();

			// 3) position the <tspan> children
			positionChildren(text_node);


			// 4) sort the <tspan> children into groups that specify the same text-anchor
			//    css property  (a & o )
			GenericList children = node.getChildren();
			if (GenericList.empty(children) == false)
			{
				GenericList tspan_chunk_groups = new GenericList();

				TextChunk chunk = null;
				foreach (object child in children )
				{
					if (child is TSpanNode)
					{
						TSpanNode tspan = (TSpanNode)child;
						if (chunk == null)
						{
							// setup a new text chunk
							chunk = new TextChunk();
							chunk.texts.push_back(child);
							tspan_chunk_groups.push_back(chunk);
						}
						else
						{
							// create a new one if this is the start of a new chunk
							if (tspan.getHasX() || tspan.getHasY())
							{
								// set the last one aside for pushing) 
								chunk = new TextChunk();
								chunk.texts.push_back(child);

								// starts a new chunnk...
								tspan_chunk_groups.push_back(chunk);
							}
							else
							{
								// continuation of the previous chunk
								chunk.texts.push_back(child);
							}
						}
					}
				}

				
				// next we must go through the anchor chunks building up
				// anchor alignments as well as easier "rendering" points for the 
				// more complex javascript etc. anchors
				foreach (TextChunk text_chunk in tspan_chunk_groups)
				{
					if (GenericList.empty(text_chunk.texts))
						continue;

					// The anchor comes from the text node unless the chunk's first span sets its
					// own.
					string text_anchor = node.getStringInherited("text-anchor", "start");

					// split off errant texts that don't specify their own text-anchors
					TSpanNode span1 = (TSpanNode) text_chunk.texts[0];
					string child_anchor = span1.getString("text-anchor", "unspecified");
					if (child_anchor != "unspecified")
						text_anchor = child_anchor;

					/// calculate the length of the text chunk
					float chunk_width = 0;
					foreach (TSpanNode child_span in text_chunk.texts)
					{
						chunk_width += child_span.getCalculatedLengthMps() * 0.001f;
					}


					if (chunk_width > 0)
					{
						// alter the positions of the child spans, because we have the width
						// of the text chunk we can draw it anchored top/middle/bottom
						if (text_anchor.Equals("middle") || text_anchor.Equals("end"))
						{
							float y_diff = 0;
							if (text_anchor.Equals("middle"))
								y_diff = -chunk_width / 2;
							if (text_anchor.Equals("end"))
								y_diff = -chunk_width;

							if (y_diff != 0)
							{
								foreach (TSpanNode child_span in text_chunk.texts)
								{
									if (text_anchor.Equals("middle"))
									{
										child_span.getInsertionPoint().x += y_diff;
									}
									else
									{
										child_span.getInsertionPoint().x += y_diff;
									}
								}
							}
						}
					}
				}
			}



			// 5) write the relevant contents of the <text> element
			if (node.getZIndex() == z_index && !"none".Equals(node.getString("display")))
			{
				write_children(rend, node, z_index, first_pass);
			}


			// last step, make sure all transform operations we needed for this element are removed
			while (_pop_count > 0)
			{
				rend.popTransform(node);
				_pop_count--;
			}
		}
	}
}
