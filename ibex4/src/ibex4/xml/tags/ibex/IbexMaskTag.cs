/*
 * Handles a mask element placed directly inside an external graphic: it builds a color range mask
 * whose kind follows the document color space, CMYK giving four channel ranges and any other space
 * three RGB ranges, and attaches it to the graphic. Each range starts at 0 to 255, and every min
 * or max attribute present replaces one bound. After the mask is attached, start passes the same
 * attributes to the document's createProperties and setPageMode.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects.inline;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.xml;
using ibex4.xml.tags;

namespace ibex4.xml.tags.ibex {

   //**********************************************************************
	//**
	//** Title:        IbexMaskTag
	//** Description:  For overriding image transparency masks
    //**               Implements the jpeg image mask as part of /Mask
	//**
	//**********************************************************************
   internal  class IbexMaskTag : Tag {

   	/// <summary>
   	/// Builds the RGB mask from the red-, green- and blue-min/max attributes; e.g. red-min="10"
   	/// red-max="20" gives red 10..20 while green and blue stay 0..255.
   	/// </summary>
   	private void addRGBMask(FOExternalGraphic ext_graphic, GenericMap attrs) { 
   		ImageMaskRGB mask = new ImageMaskRGB();
   		// The defaults span 0..255 on every channel, so any channel without attributes keeps its
   		// full range.
   		mask.blueMax = mask.greenMax = mask.redMax = 255;
   		mask.blueMin = mask.greenMin = mask.redMin = 0;

   		// Parsing runs only when attrs has entries; with an empty map the default mask is attached
   		// unchanged.
   		if(!GenericMap.empty(attrs)) {
   			// All six reads share one try block, so the first bad number stops parsing: bounds
   			// read before it keep their values, later ones keep the defaults, and the mask is
   			// still attached after the warning.
   			try {
   				String value  = attrs.getString("red-min");
   				if(value!=null && value.Length>0)
   					mask.redMin = Convert.ToInt32(value, ByteHelper.NZFormat);

   				value  = attrs.getString("red-max");
   				if(value!=null && value.Length>0)
   					mask.redMax = Convert.ToInt32(value, ByteHelper.NZFormat);

   				value  = attrs.getString("green-min");
   				if(value!=null && value.Length>0)
   					mask.greenMin = Convert.ToInt32(value, ByteHelper.NZFormat);

   				value  = attrs.getString("green-max");
   				if(value!=null && value.Length>0)
   					mask.greenMax = Convert.ToInt32(value, ByteHelper.NZFormat);
   			
   				value  = attrs.getString("blue-min");
   				if(value!=null && value.Length>0)
   					mask.blueMin = Convert.ToInt32(value, ByteHelper.NZFormat);

   				value  = attrs.getString("blue-max");
   				if(value!=null && value.Length>0)
   					mask.blueMax = Convert.ToInt32(value, ByteHelper.NZFormat);
   			}
   			catch(Exception e) {
   				Logger.getLogger().warning("exception setting attribute of mask from ibex:mask element", e);
   			}
   		}

   		// This line is reached even after a parse failure, so every call attaches a mask to the
   		// graphic.
   		ext_graphic.setColorMask(mask);
   	}

   	/// <summary>
   	/// CMYK counterpart with eight attributes, c-, m-, y- and k-min/max, and the same defaults,
   	/// skip-on-empty and shared try rules as addRGBMask.
   	/// </summary>
   	private void addCMYKColorMask(FOExternalGraphic ext_graphic, GenericMap attrs) {
   		ImageMaskCMYK mask = new ImageMaskCMYK();
   		mask.c_max = mask.m_max = mask.y_max = mask.k_max = 255;
   		mask.c_min = mask.m_min = mask.y_min = mask.k_min = 0;

   		if(!GenericMap.empty(attrs)) {
   			try {
   				String value  = attrs.getString("c-min");
   				if(value!=null && value.Length>0)
   					mask.c_min = Convert.ToInt32(value, ByteHelper.NZFormat);

   				value  = attrs.getString("c-max");
   				if(value!=null && value.Length>0)
   					mask.c_max = Convert.ToInt32(value, ByteHelper.NZFormat);

   				value  = attrs.getString("m-min");
   				if(value!=null && value.Length>0)
   					mask.m_min= Convert.ToInt32(value, ByteHelper.NZFormat);

   				value  = attrs.getString("m-max");
   				if(value!=null && value.Length>0)
   					mask.m_max = Convert.ToInt32(value, ByteHelper.NZFormat);
   			
   				value  = attrs.getString("y-min");
   				if(value!=null && value.Length>0)
   					mask.y_min = Convert.ToInt32(value, ByteHelper.NZFormat);

   				value  = attrs.getString("y-max");
   				if(value!=null && value.Length>0)
   					mask.y_max = Convert.ToInt32(value, ByteHelper.NZFormat);

   				value  = attrs.getString("k-min");
   				if(value!=null && value.Length>0)
   					mask.k_min = Convert.ToInt32(value, ByteHelper.NZFormat);

   				value  = attrs.getString("k-max");
   				if(value!=null && value.Length>0)
   					mask.k_max = Convert.ToInt32(value, ByteHelper.NZFormat);
   			}
   			catch(Exception e) {
   				Logger.getLogger().warning("exception setting attribute of mask from ibex:mask element", e);
   			}
   		}

   		ext_graphic.setColorMask(mask);
   	}

   	
   	public override void start(RenderingContext rc, XMLContext context, GenericMap attrs) {

      // peek reads the innermost open element without removing it; when that is not an external
      // graphic the warning is logged and start returns before any mask or document call.
      ObjectWithAttributes owa = context.peek();
   		if(!(owa is FOExternalGraphic)) {
   			Logger.getLogger().warning("found an ibex:mask element not inside an fo:external-graphic element");
   			return;
   		}

   		FOExternalGraphic ext_graphic = (FOExternalGraphic)owa;

   		// Only CMYK selects the CMYK mask; every other document color space gets the RGB mask.
   		if(rc.getDocumentColorSpace()==eDocumentColorSpace.CMYK)
   			addCMYKColorMask(ext_graphic, attrs);
   		else
   			addRGBMask(ext_graphic, attrs);

   		if(context.document!=null) {
   			// These run only when a document exists and receive the same attrs, so the channel
   			// attributes are passed to createProperties and setPageMode as well.
   			context.document.createProperties(context, attrs);
   			context.document.setPageMode(attrs);
   		}
   	}
   	
   	/// <summary>
   	/// end does nothing and start pushes nothing, so the mask element leaves the context stack as
   	/// it found it.
   	/// </summary>
   	public override void end(RenderingContext rc, XMLContext context) {
   	}
   }
}
