namespace ibex4.xml.tags
{
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.xml;
using System;


/// <summary>
/// Handles fo:float. Values none and before become a plain block, and the others build a side or
/// before float tied to an anchor in the current container.
/// </summary>
class FloatTag : TagForElementsWhichCanBeBlockOrInline
{
	override public void start (RenderingContext rc, XMLContext context, GenericMap attrs)
	{
		string float_value = null;
	
		// A null or empty attribute map is treated as float none. A map without a float key gives
		// null, which reaches the final else and becomes a left side float.
		if (!GenericMap.empty (attrs))
			float_value = attrs.getString ("float");
		else
			float_value = "none";
     
		// In this implementation floats are created at the point they are declared, then going upwards they are converted into a float.
		FOStaticContent sc = context.getContainingStaticContent();
	
		// Inside static-content the requested float value is dropped and the element is laid out
		// as a plain block.
		if (sc != null)
		{
			// spec 6.9.5
			Logger.getLogger().info("float element at " + context.getXMLLocation() + " cannot be contained in static-content element");
			// and therefore handled like a float with float value none.
			float_value = "none";
		}
		
		
		// Returns early, so no anchor is made and the float flag on the rendering context is not
		// set for this element.
		if ("none".Equals(float_value))
		{
			// equal to no fo:float element tag.
			// Put a block in the tree so that all fo:xxx elements that expect block level,
			// fo:float elements that want to exercise parent-referenced formatting,
			// all people the FO tree and expect a block can do so.
			this.generateBlockWithClass (rc, context, attrs, ibex4.logical.XSLClass.UNDEFINED);
			return;
		}
		
		
		// Before floats return here, so the FOFloat_Before branch further down is not reached from
		// this method.
		if ("before".Equals(float_value))
		{
			// spec 6.9.6 "a currently undefined float class for formatting objects that are to start at the beginning of a column.
			// may be used to create “spanning” areas above the columns of a multi-column area of the fo:region-body."
			// create a block in the tree so that fo:xxx elements know what parent to refer to
			generateBlockWithClass (rc, context, attrs, ibex4.logical.XSLClass.XSL_BEFORE_FLOAT);
			return;
		}

		
		// generate an anchor
		IFloatAnchor anchor = null;
		// The kind of anchor depends on the object on top of the context stack: a flow, a node
		// that takes inline children, or a node that takes only block children.
		Object o = context.peek();
		
		if (o is FOFlow)
		{
			// Automatically generate a block above the flow, and put an anchor in the block.  Putting the anchor in the flow can't work
			// because we need to be able to call flow.push_back(float), which you can't do with an inline element.
			// so make an intervening block ready for inserting the float.

			FOBlock block = new FOBlock (rc);
			FOFloatAnchor_InlineLevel fl_anchor = new FOFloatAnchor_InlineLevel(rc);
			
			// Null attributes mean the block takes no specified properties of its own.
			block.setProperties_ZOrder_Parent (null, context, true);
			block.push_back (fl_anchor);
			fl_anchor.setParent (block);
			
			// add the float inside the xsl regions normal region
			FORegion contr = context.getContainingRegion();
			if (contr != null)
			{
				// Without a containing region the block is never added to the tree, but the anchor
				// is still used.
				contr.addUnpositionedNormalBlock (block);
			}
			
			anchor = fl_anchor;
		}
		
		else if (o is BlockOrInlineLevelNode)
		{
			// attach an inline float anchor to the current formatting object if it can have inline children
			BlockOrInlineLevelNode block = (BlockOrInlineLevelNode) context.peek();
			// A node that takes inline children but does not implement IPushbackInlineChild leaves
			// the anchor null, and the float is then dropped.
			if (block.getCanContainInlineLevelChildren())
			{
				// an inline is now needed, because the anchor has no width.
				// So the inline element must be declared on the block below, this all assumes that block contain inline elements
				if (block is IPushbackInlineChild)
				{
					IPushbackInlineChild b = (IPushbackInlineChild) block;
					
					FOFloatAnchor_InlineLevel fl_anchor = new FOFloatAnchor_InlineLevel(rc);
					fl_anchor.setProperties_ZOrder_Parent (attrs, context, true);
					b.push_back (fl_anchor);

					anchor = fl_anchor;
				}
			}
			else
			{
				// We have an fo:block or table-cell containing block level elements, but no text.
				if (block is IPushbackBlockChild)
				{
					IPushbackBlockChild b = (IPushbackBlockChild) block;
										
					FOBlock pseudo_block_above = new FOBlock (rc);
					// This anchor is replaced below by fl_anchor before it is used.
					anchor = new FOFloatAnchor_InlineLevel(rc);
										
					// This block is an artificial construct
					// Don't attempt to derive any properties from the parent
					pseudo_block_above.setProperties_ZOrder_Parent (null, context, true);
										
					FOFloatAnchor_InlineLevel fl_anchor= new FOFloatAnchor_InlineLevel (rc);
					fl_anchor.setParent (pseudo_block_above);
					fl_anchor.setProperties_ZOrder_Parent (attrs, context, false);
					
					pseudo_block_above.push_back (fl_anchor);

					anchor = fl_anchor;
					// The pseudo block is pushed after the anchor is inside it, so the parent
					// receives a complete block.
					b.push_back (pseudo_block_above);
				}
			}
		}
		
		
		// No container could take an anchor, so the element is ignored and nothing is pushed on
		// the context.
		if (anchor == null)
		{
			return;
		}
				 		
		// create the float formatting object.
		FOFloatBase flt = null;
				
		if ("left".Equals (float_value) || "start".Equals (float_value))
		{
			flt = new FOFloat_Side (rc, float_style.left, float_value);
		}
		
		else if ("right".Equals (float_value) || "end".Equals (float_value))
		{
			flt = new FOFloat_Side (rc, float_style.right, float_value);
		}
		
		else if ("inside".Equals (float_value))
		{
			flt = new FOFloat_Side (rc, float_style.inside, float_value);
		}
		
		else if ("outside".Equals (float_value))
		{
			flt = new FOFloat_Side (rc, float_style.outside, float_value);
		}
		
		else if ("before".Equals (float_value))
		{
			flt = new FOFloat_Before (rc, float_value);
		}
		
		else
		{
			// Any value not matched above is laid out as a left float.
			flt = new FOFloat_Side (rc, float_style.left, float_value);
		}
		
		// inherit font size === using the calculated font size of the corresponding anchor, NOT its parent
		// or other properties.
		if (flt != null && context != null)
		{
			AbstractFlowOrStaticContent contstatflow = context.getContainingFlowOrStaticContent();
			if (contstatflow != null)
			{
				// Inherited attributes are appended from the containing flow or static-content
				// before the float's own attributes are set.
				flt.appendInheritedAttributes (contstatflow);
			}
		}
			
		flt.setProperties_ZOrder_Parent (attrs, context, false);
		// Raises the float one level above the z_index set from its attributes, so it is drawn
		// over the text around it.
		flt.z_index += 1;
		anchor.setFloat (flt);
							
		// set the inline element as a parent without pushing it onto the stack
		flt.setAnchor (anchor);
		ObjectWithAttributes reference_area = context.getContainingReferenceArea();
		// The float's parent is the containing reference area, not the anchor, and a null result
		// is passed through unchanged.
		flt.setParent (reference_area);
		// Pushed so that the float's child elements attach to it. The matching pop is expected at
		// the end tag.
		context.push (flt);
   
	   rc.setFloatsUsed (true);
	
		return;
	}
	
	
	/// <summary>
	/// Builds a block carrying the given XSL class, attaches it to the current parent and makes it
	/// the top of the stack.
	/// </summary>
	private void generateBlockWithClass (RenderingContext rc, XMLContext context, GenericMap attrs, string xsl_class)
	{
	    FOBlock b = new FOBlock (rc);
	    b.setProperties_ZOrder_Parent (attrs, context, true);
		b.xsl_class = xsl_class;

		// block is driven by  its parent.
		attachChildObjectToParent (context, b);
		context.push (b);

		return;
	}


}
}
