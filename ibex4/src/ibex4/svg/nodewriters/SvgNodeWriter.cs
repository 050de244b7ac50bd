using System;

using ibex4.color;
using ibex4.logging;
using ibex4.renderer;
using ibex4.svg.nodes;
using ibex4.svg.properties;

namespace ibex4.svg.nodewriters
{
/// <summary>
/// there are two different combined points worth knowing
///     here we have:
///         1. svg element holds its own x,y: this should be relative to its
///     parent svg element, so we combine them
///         2. svg's viewbox requires that *somewhere* along the way, the
///     plt-pts ratio is 1.333 (1000mps==1plt) - the viewbox
///     scaling must have this else it will be wrong (based on the ratio
///     of mps/plt-pts. OK for the root svg, which is this!
///     if we don't want to rely on always asserting this we could do:
///         a. get my real output size in mps from the ancestor svgs that
///     have it (width,height attr) =Iw,Ih; these could be percent...
///         b. scale default output to plt-pts * 1.3333
///     so we get actual_scale = ((my witdh/height in plt-pts ) * 1.33333)*
///     svg-scale*(my viewbox w/h in mps)
/// </summary>
internal class SvgNodeWriter : NodeWriter
{
    // handles being root: creates map and sets transform state
    public override void write(SvgRenderer rend, Node node, int z_index,
            bool first_pass)
    { 
        // we only support <SvgNode>
        if ((node is SvgNode) == false) return;

        rend.getRC();
        // cast it
        SvgNode svg = (SvgNode)node;
        //
        // if this is the root SVG element, create a map/transform context
        if (svg.getIsRoot())
        {
            if (svg.getHasViewbox())
                writeRootViewbox(rend, svg, z_index, first_pass);
            else
                writeRootNoViewbox(rend, svg, z_index, first_pass);
        }
        else
        {
            if (svg.getHasViewbox())
                writeNotRootViewbox(rend, svg, z_index, first_pass);
            else
                writeNotRootNoViewbox(rend, svg, z_index, first_pass);
        }
    }

    private void writeRootViewbox(SvgRenderer rend, SvgNode svg, int z_index,
            bool first_pass)
    {
        RenderingContext rc = rend.getRC();
        // Outer size arrives in thousandths of a point. For example, 72000 mps gives 72 pt.
        float outputwidth_points = svg.getOuterWidthMps() * 0.001f; // mps -> plt points (72/inch)
        float outputheight_points = svg.getOuterHeightMps() * 0.001f;
        svg.getX();
        svg.getY();
        float width = svg.getWidth();
        float height = svg.getHeight();
    
        // Zero or negative outer sizes fall back to the configured defaults, so the mapping below
        // never divides by zero.
        if (outputwidth_points <= 0)
        {
            // we may not have a scale (viewport set by parent node???) so we get from Settings...
            Logger.getLogger().info("svg image has no width, using Settings.SVGDefaultWidthPoints("
                    + rc.Settings.SVGDefaultWidthPoints + "pts)");
            outputwidth_points = rc.Settings.SVGDefaultWidthPoints;
        }
        if (outputheight_points <= 0)
        {
            // we may not have a scale (viewport set by parent node???) so we get from Settings...
            Logger.getLogger().info("svg image has no height, using Settings.SVGDefaultHeightPoints("
                    + rc.Settings.SVGDefaultHeightPoints + "pts)");
            outputheight_points = rc.Settings.SVGDefaultHeightPoints;
        }

            // SVG images without a VIEWBOX but having a width and height
            // should be regarded as having points as the unit of measurement
            // instead of pixels.
        if (width == 0)
        {
            // A missing width is taken from the output size in px. For example, 72 pt becomes 72 *
            // 1000 * 0.00133 = 96.
            width = outputwidth_points * 1000 * 0.0013333333f; // mpts to pts
        }

        if (height == 0)
        {
            height = outputheight_points * 1000 * 0.0013333333f; // mpts to pts
        }
//        
//        e.g. viewbox = 0 0 100 100
//        for width of 10mm
//        width attribute=10mm
//        width of the viewbox=100 user-units
//        scale factor = 10/100 (width attribute / width of viewbox) = 0.1
//        so user units in the vieport 1/10 mm
        
        int transform_scopes = 0;
        SvgRect vp = new SvgRect(0, 0, width, height);
        SvgRect vpc = null; // viewport clip path
        SvgRect mapto = new SvgRect(0, 0, outputwidth_points, outputheight_points);
        
        vpc = new SvgRect(0, 0, outputwidth_points, outputheight_points); // viewport clip path
        SvgPoint pt1 = new SvgPoint();
        SvgPoint pt2 = new SvgPoint();
        SvgPoint pt3 = new SvgPoint();
        SvgPoint pt4 = new SvgPoint();
        // The output box in px, at 4/3 of the point size, is the target the viewbox is fitted
        // into.
        SvgRect viewrect = new SvgRect(0, 0, outputwidth_points * 1.3333334f, outputheight_points * 1.3333334f);
        SvgViewbox view = new SvgViewbox(0f, 0f, outputwidth_points * 1.3333334f, outputheight_points * 1.3333334f);
        // First fit maps the px box to points; second fit maps the viewbox into that px box.
        rend.fitToViewbox(svg, mapto, view, pt1, pt2, false);
        SvgViewbox vb = svg.getViewBox();
        rend.fitToViewbox(svg, viewrect, vb, pt3, pt4, false);
        // The order is set size, map to points, map the viewbox, then shift by the viewbox origin.
        // Each call returns how many scopes it pushed, so the count below matches.
        transform_scopes += rend.setOuterSize(mapto);
        transform_scopes += rend.translateTransform(pt1);
        transform_scopes += rend.scaleTransform(pt2);
        transform_scopes += rend.translateTransform(pt3);
        transform_scopes += rend.scaleTransform(pt4);
        transform_scopes += rend.translateTransform(new SvgPoint(-vb.min_x, -vb.min_y));
        string overflow = svg.getString("overflow", "visible");
        ClipProperty clipp = svg.getClipProperty();
        if(clipp.getIsAuto())
        {
            // The viewport is clipped only when overflow is scroll, hidden or empty. The root
            // defaults to visible, so by default it is not clipped.
            if( "scroll".Equals(overflow) || "hidden".Equals(overflow) ||
                overflow.Length == 0 )
                transform_scopes += rend.pushClip(vpc);
        }
        else if(clipp.getIsRect())
        {
            transform_scopes += rend.pushClip(clipp.getRect());
        }
        NodeWriterFactory.write(rend, svg.getChildren(), z_index, first_pass);
        // must get it right!
        for( ; transform_scopes > 0; transform_scopes--)
            rend.popTransform(svg);
    }
    private void writeRootNoViewbox(SvgRenderer rend, SvgNode svg, int z_index,
            bool first_pass)
    {
        RenderingContext rc = rend.getRC();
        float outputwidth_points = svg.getOuterWidthMps() * 0.001f; // mps -> plt points (72/inch)
        float outputheight_points = svg.getOuterHeightMps() * 0.001f;
        svg.getX();
        svg.getY();
        float width = svg.getWidth();
        float height = svg.getHeight();
        if (outputwidth_points <= 0)
        {
            // we may not have a scale (viewport set by parent node???) so we get from Settings...
            Logger.getLogger().info("svg image has no width, using Settings.SVGDefaultWidthPoints("
                    + rc.Settings.SVGDefaultWidthPoints + "pts)");
            outputwidth_points = rc.Settings.SVGDefaultWidthPoints;
        }
        if (outputheight_points <= 0)
        {
            // we may not have a scale (viewport set by parent node???) so we get from Settings...
            Logger.getLogger().info("svg image has no height, using Settings.SVGDefaultHeightPoints("
                    + rc.Settings.SVGDefaultHeightPoints + "pts)");
            outputheight_points = rc.Settings.SVGDefaultHeightPoints;
        }
        
        // transform state: scale, translate
        if (width == 0)
        {
            width = outputwidth_points * 1000 * 0.0013333333f; // mpts to pts
        }
        
        if (height == 0)
        {
            height = outputheight_points * 1000 * 0.0013333333f; // mpts to pts
        }
        
        int transform_scopes = 0;
        SvgRect vp = new SvgRect(0, 0, width, height);
        SvgRect vpc = null; // viewport clip path
        // With no viewbox, only the px-to-points mapping is applied, so children draw in px scaled
        // to the output size.
        SvgRect mapto = new SvgRect(0, 0, outputwidth_points, outputheight_points);
        vpc = new SvgRect(0, 0, outputwidth_points, outputheight_points);
        // don't have a viewbox this SVG element only sets the viewport
        // to map to, the next lower level maps to it's sized viewport
        SvgViewbox vb = svg.getViewBox();
        SvgPoint pt1 = new SvgPoint();
        SvgPoint pt2 = new SvgPoint();
        SvgRect viewrect = new SvgRect(0, 0, outputwidth_points * 1.3333334f, outputheight_points * 1.3333334f);
        SvgViewbox view = new SvgViewbox(0f, 0f, outputwidth_points * 1.3333334f, outputheight_points * 1.3333334f);
        rend.fitToViewbox(svg, mapto, view, pt1, pt2, false);
        // As in the viewbox path, this return value is added to transform_scopes, so it is
        // popped below.
        transform_scopes += rend.setOuterSize(mapto);
        transform_scopes += rend.translateTransform(pt1);
        transform_scopes += rend.scaleTransform(pt2);
        string overflow = svg.getString("overflow", "visible");
        ClipProperty clipp = svg.getClipProperty();
        if(clipp.getIsAuto())
        {
            if( "scroll".Equals(overflow) || "hidden".Equals(overflow) ||
                overflow.Length == 0 )
                transform_scopes += rend.pushClip(vpc);
        }
        else if(clipp.getIsRect())
        {
            transform_scopes += rend.pushClip(clipp.getRect());
        }
        NodeWriterFactory.write(rend, svg.getChildren(), z_index, first_pass);
        // must get it right!
        for( ; transform_scopes > 0; transform_scopes--)
            rend.popTransform(svg);
    }
    private void writeNotRootViewbox(SvgRenderer rend, SvgNode svg, int z_index,
            bool first_pass)
    {
        RenderingContext rc = rend.getRC();
        
        float x = (float)svg.getX();
        float y = (float)svg.getY();
        float width = svg.getWidth();
        float height = svg.getHeight();
        
        int transform_scopes = 0;
        SvgRect vp = new SvgRect(0, 0, width, height);
        // The clip rect carries x and y because it is pushed before the translation, in the
        // parent's coordinates.
        SvgRect vpc = new SvgRect(x, y, width, height); // viewport clip path
        // we need to get the viewbox from the doc element we are transforming...
        SvgViewbox vb = svg.getViewBox();
        SvgPoint pt1 = new SvgPoint();
        SvgPoint pt2 = new SvgPoint();
        rend.fitToViewbox(svg, vp, vb, pt1, pt2, false);
        // Nested svg elements default to overflow hidden and are clipped unless overflow says
        // otherwise.
        string overflow = svg.getString("overflow", "hidden");
        ClipProperty clipp = svg.getClipProperty();
        if(clipp.getIsAuto())
        {
            if( "scroll".Equals(overflow) || "hidden".Equals(overflow) ||
                overflow.Length == 0 )
                transform_scopes += rend.pushClip(vpc);
        }
        else if(clipp.getIsRect())
        {
            transform_scopes += rend.pushClip(clipp.getRect());
        }
        // so we'll have to do some 'extra' calcs in non root nodes:
        transform_scopes += rend.translateTransform(pt1);
        transform_scopes += rend.scaleTransform(pt2);
        NodeWriterFactory.write(rend, svg.getChildren(), z_index, first_pass);
        // must get it right!
        for( ; transform_scopes > 0; transform_scopes--)
            rend.popTransform(svg);
    }
    private void writeNotRootNoViewbox(SvgRenderer rend, SvgNode svg, int z_index,
            bool first_pass)
    {
        RenderingContext rc = rend.getRC();
        
        float x = (float)svg.getX();
        float y = (float)svg.getY();
        // transform state: translate
        int transform_scopes = 0;
        // The element is translated first, so its clip rectangle below starts at 0,0.
        transform_scopes += rend.translateTransform(new SvgPoint(x, y));
        string overflow = svg.getString("overflow", "hidden");
        ClipProperty clipp = svg.getClipProperty();
        if(clipp.getIsAuto())
        {
            if( "scroll".Equals(overflow) || "hidden".Equals(overflow) ||
                overflow.Length == 0 )
            {
                SvgRect viewport_clip_path = new SvgRect(0, 0, svg.getWidth(), svg.getHeight());
                transform_scopes += rend.pushClip(viewport_clip_path);
            }
        }
        else if(clipp.getIsRect())
        {
            transform_scopes += rend.pushClip(clipp.getRect());
        }
        NodeWriterFactory.write(rend, svg.getChildren(), z_index, first_pass);
        // must get it right!
        for( ; transform_scopes > 0; transform_scopes--)
            rend.popTransform(svg);
    }
}
}
