using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.regularex;
using ibex4.renderer;

namespace ibex4.xml.tags
{
    /// <summary>
    /// This class implements formatting of the XSLFO &lt;fo:ExternalGrphic&gt; tag.
    /// </summary>
    internal class ExternalGraphicTag : Tag
    {
        //OVERRIDDEN
        //  Description: creates the external graphic for this element, loads
        //               its image and pushes the element onto the context
        //               stack so subsequent tags know their parent FO.
        //  Returns: nothing
        public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
        {
            ibex4.formattingobjects.inline.FOExternalGraphic eg = new ibex4.formattingobjects.inline.FOExternalGraphic(rc);
            // The element is pushed onto the context at the end in every case, even when it has no
            // src or no image loads.
            eg.setProperties_ZOrder_Parent(attrs, context, true);

            ObjectWithAttributes cobj = context.getContainingBlock();
            if (cobj == null)
            {
                Logger.getLogger().warning("found an fo:external-graphic not inside an fo:block");
            }

            string uri = eg.get(ibex4.constants.Ids.SRC).getString(eg);
            if (uri == null)
            {
                string m0 ="external-graphic element at " +
                             eg.getXMLLocation() + " has no " +
                             ibex4.constants.Ids.names[(int)ibex4.constants.Ids.SRC] + 
                             " attribute";
                Logger.getLogger().warning(m0);
            }
            else
            {
                // This accepts url(x), url('x') and url("x"). Group 2 is the URI without the
                // quotes. Input that does not match is used as it is.
                RegexWrapper wrapper = rc.getRegexWrapperFactory().make("^url\\(\\s*(['|\"]?)(.*)\\1\\s*\\)$");
                string whatinbrackets="";//the uri, sans url()
                if(wrapper.getIsMatch(uri))
                {
                      whatinbrackets=wrapper.execute(uri).value(0,2);
                }
                else
                {
                    whatinbrackets=uri;
                }

                //default is -1 to select all images
                int page=-1;

                // There is no property for page, so it is read from the element's attributes.
                if(!GenericMap.empty(attrs) && attrs.ContainsKey("page"))
                {
                    // A PAGE value that cannot be read as an integer is ignored, and page stays
                    // -1.
                    try
                    {
                        page=System.Convert.ToInt32(attrs.getString("page"));
                    }
                    catch(System.Exception)
                    {
                    }
                }

                System.Collections.Generic.List<LogicalImage> images = rc.getImage(
                    whatinbrackets, eg, page,attrs);

                // Only the first image found is used. If none is found, nothing is added to the
                // text.
                if (images != null && images.Count > 0)
                {
                    LogicalImage image = images[0];
                    eg.setImage(image);

                    //Necessary until we can create correct logical images from embedded images
                    image.setLogicalName(whatinbrackets);
                    image.setFileName(whatinbrackets);
                    
                    appendInlineToCurrentTextDestination(context, eg);
                }
            }

            context.push(eg);
        }

        /// <summary>
        /// The image XObject is made at the end of the element, so that an ibex:mask inside the
        /// element has already been set on the image.
        /// </summary>
        public override void end(RenderingContext rc, XMLContext context)
        {
            LogicalImage image = ((ibex4.formattingobjects.inline.FOExternalGraphic)context.peek()).getImage();
            if (image != null)
            {
                //I'm writing out the image here so that images are output last.
                //This ruins my chance to do the same with RenderedGraphicsState objects that need to be written for each image used,
                //but we can live with that until we have a better way to keep a list of rendered graphics states that need to be
                //written out
                rc.createImageXObjectIfNeeded(image);
                Catalog cat = rc.getCatalog();
                if (cat != null)
                {
                    GenericList rendered_objects = new GenericList();


                    XObject xobj = image.getXObject();
                    if (xobj != null)
                    {
                        //image write
                        PageTree.writeUnwrittenImageOrTransparencyGroup(rc, rendered_objects, xobj);
                        PageTree.writeUnwrittenImageOrTransparencyGroup(rc, rendered_objects, xobj);

                        cat.write_rendered_objects_and_remember_them(rendered_objects);
                    }
                }
            }
            base.end(rc, context);
        }
    }
}
