/*
 * Handles the ibex extension elements met while parsing the XML; each Tag acts in start, mostly
 * writing settings into context.document or context.rc, and most skip their work when no document
 * exists. The bookmark and custom-counter tags push an object onto the context stack, which later
 * tags read with peek to find their parent. The other tags push nothing and have empty end
 * methods. The mask tag stores colour ranges on the graphic on top of the stack, and the PDF/X tag
 * checks a colour profile, switches to CMYK and fills the PDF/X info, falling back to a warning on
 * any failure.
 */
using System;
using torbera.constants;
using torbera.logging;
using xslfo.collections;
using xslfo.destinations.pdf;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;

namespace xslfo.xml.tags.ibex
{
	/// <remarks>
	/// Handling of Ibex XML tags. These will be encountered by the FOP layer, but
	/// although these tags are in the XML they are not part of the XSL-FO
	/// normative spec.
	/// </remarks>
	internal class IbexVersionTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs) {
			// The version text is fed in as character content, so it appears where the element
			// sits in the text.
			if (context.document != null)
				context.getXMLDest().characters(context,
				    XVersion.GetBuildIndependentVersion()
				);
		}
		public override void end(XMLContext context) {}
	}

	internal class IbexCustomPropertyTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs) {
			string name  = attrs.getString("name");
			string value = attrs.getString("value");
			
			// The name must be non-empty, but an empty value string is accepted; only a missing
			// value is rejected.
			if (name == null || name.Length == 0) {
				Logger.getLogger().warning("a custom property element must have a 'name' attribute");
				return;
			}
			if (value == null) {
				Logger.getLogger().warning("a custom property element must have a 'value' attribute");
				return;
			}
			if (context.document != null) {
				context.document.addCustomAttribute(name, value);
			}
		}
		public override void end(XMLContext context) {}
	}

	internal class IbexSecurityTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs) {
			if (context.document != null) {
				// The whole attribute map is handed over, and the document picks out the entries
				// it uses.
				context.document.setSecurityAttributes(attrs);
			}
		}
		public override void end(XMLContext context) {}
	}

	internal class IbexPropertiesTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs) {
			if (context.document != null) {
				// Properties and page mode are both taken from the same attributes of this one
				// element.
				context.document.createProperties(context, attrs);
				context.document.setPageMode(attrs);
			}
		}
		public override void end(XMLContext context) {}
	}

	internal class IbexBookmarkTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs) {
			string destination = attrs.getString("internal-destination");
			string title       = attrs.getString("title");
			// The mark is pushed at the end whatever the checks decide, so nested bookmarks always
			// find a Bookmark on top of the stack, though an invalid one is never attached to the
			// document.
			Bookmark mark      = new Bookmark(context.rc);
			
			if (destination == null || destination.Length == 0) {
				Logger.getLogger().warning(context.getXMLLocation() + " an ibex:bookmark tag has no internal-destination attribute");
			}
			else {
				if (title == null || title.Length == 0) {
					Logger.getLogger().warning(context.getXMLLocation() + " an ibex:bookmark tag has no title attribute");
				}
				else {
					mark.setProperties_ZOrder_Parent(attrs, context);
					object p = context.peek();
					// A bookmark nested in another becomes its child, while one directly under the
					// root becomes a top-level bookmark.
					if (p is Bookmark) {
						Bookmark parentmark = (Bookmark) p;
						parentmark.addChild(mark);
					}
					else if (p is InternalFODocument) {
						context.document.add(mark);
					} else {
						Logger.getLogger().warning(context.getXMLLocation() + " " + "found a ibex:bookmark element which is not an immediate child of either fo:root or another ibex:bookmark element");
					}
				}
			}
			context.push(mark);
		}
	}

	internal class IbexMaskTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs) {
			ObjectWithAttributes tos = context.peek();
			// Outside a graphic the tag returns before anything is set, including the document
			// properties below.
			if (!(tos is FOInlineGraphic)) {
				Logger.getLogger().warning("found an ibex:mask element not inside an fo:external-graphic element");
				return;
			}
			FOInlineGraphic fo_image = (FOInlineGraphic) tos;
			
			torbera.logical.ImageMaskRGB mask = new torbera.logical.ImageMaskRGB();
			// Defaults cover the full 0 to 255 range, so any bound left unspecified does not
			// narrow the mask.
			mask.blueMax = mask.greenMax = mask.redMax = 255;
			mask.blueMin = mask.greenMin = mask.redMin = 0;
			string v;
			// A single try covers all six values, so a bad number stops parsing but keeps the
			// earlier ones; e.g. red-min "10" with red-max "x" leaves redMin 10 and every other
			// bound at its default.
			try {
				v = attrs.getString("red-min");
				if (v != null && v.Length > 0)
					mask.redMin = Convert.ToInt32(v);
				v = attrs.getString("red-max");
				if (v != null && v.Length > 0)
					mask.redMax = Convert.ToInt32(v);
				v = attrs.getString("green-min");
				if (v != null && v.Length > 0)
					mask.greenMin = Convert.ToInt32(v);
				v = attrs.getString("green-max");
				if (v != null && v.Length > 0)
					mask.greenMax = Convert.ToInt32(v);
				v = attrs.getString("blue-min");
				if (v != null && v.Length > 0)
					mask.blueMin = Convert.ToInt32(v);
				v = attrs.getString("blue-max");
				if (v != null && v.Length > 0)
					mask.blueMax = Convert.ToInt32(v);
				}
				catch (Exception bogusNumber) {
					Logger.getLogger().warning("exception setting attribute of mask from ibex:mask element", bogusNumber);
				}
			// The mask is set even after a parse failure, holding whatever values were read.
			fo_image.setMask(mask);
			if (context.document != null) {
				context.document.createProperties(context, attrs);
				context.document.setPageMode(attrs);
			}
		}
		public override void end(XMLContext context) {}
	}

	internal class IbexDocumentBaseURLTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs) {
			if (context.document != null) {
				string val = attrs.getString("value");
				// An empty value is ignored, so any base URL already set is kept.
				if (val != null && val.Length > 0) {
					context.document.setPDFBaseURL(val);
				}
			}
		}
		public override void end(XMLContext context) {}
	}
	
	internal class IbexPDFXTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs) {
			if (context.rc != null) {
				// Any failure in here, including a missing profile, turns PDF/X creation off with
				// a warning instead of stopping the run.
				try {
					PDFXInfo pdfx_info = context.rc.getPDFXInfo();
					pdfx_info.colorProfileFileName = attrs.getString("color-profile-file-name");
					if (StringHelper.nullOrEmpty(pdfx_info.colorProfileFileName)) {
						throw new Exception("attribute color-profile-file-name is mandatory when using ibex:pdfx");
					}
					// Check input XSL-FO documents base path
					string basePath=context.rc.getDocument().getBaseUri_XML().ToString();
					string lookFor ="file:///";
					int baseUriStart=lookFor.Length;

					if (basePath!=null) {
						if (basePath.StartsWith(lookFor)) {
							basePath=basePath.Substring(baseUriStart, basePath.Length - baseUriStart);
						}
					}

                    // The profile is looked for first as given and then relative to the base path,
                    // and only when both lookups fail is an exception thrown.
                    if (!IOHelper.FileExists(pdfx_info.colorProfileFileName))
                    {
						pdfx_info.colorProfileFileName = basePath + '/' + pdfx_info.colorProfileFileName;
                        if (!IOHelper.FileExists(pdfx_info.colorProfileFileName))
                        {
							throw new Exception("specified color profile file [" + pdfx_info.colorProfileFileName +"] does not exist");
						}
					}

					eDocumentColorSpace oldColorSpace = context.rc.getDocumentColorSpace();
					// The document is switched to CMYK only when it is not CMYK already.
					if (oldColorSpace != eDocumentColorSpace.CMYK) {
						Logger.getLogger().info("setting color space to CMYK to support PDF/X");
						// We need to nuke images created in anything else
						// but CMYK, They will not print correctly
						context.rc.getDocument().setColorSpaceCMYK();	
					}
						
					// set these now as they are older offshoot standards required at 
					// the moment
					string tmp = attrs.getString("registry-name");
					// Each optional attribute falls back to a fixed default when missing or empty,
					// and only the registry-name default is logged.
					if (tmp == null || tmp.Length == 0) {
						tmp="http://www.color.org";
						Logger.getLogger().info("defaulting pdf/x registry name to " + tmp);
					}
					pdfx_info.registryName = tmp;

					tmp = attrs.getString("info");
					if (tmp == null || tmp.Length == 0) {
						tmp="none";
					}
					pdfx_info.info = tmp;
					
					tmp = attrs.getString("output-condition-identifier");
					if (tmp == null || tmp.Length == 0) {
						tmp="Custom";
					}
					pdfx_info.outputConditionIdentifier = tmp;
					
					tmp = attrs.getString("output-condition");
					if (tmp == null || tmp.Length == 0) {
						tmp="Not specified";
					}
					pdfx_info.outputCondition = tmp;
					
					Logger.getLogger().info("creating PDF/X file");
					// This flag is set only after every check and assignment above has succeeded.
					context.rc.setCreatingPDFXFile(true);
				}
				
				// just warn for now
				catch (Exception e) {
					Logger.getLogger().warning(e.Message + " - Cannot create PDF/X file", e);
					context.rc.setCreatingPDFXFile(false);
				}
			}
		}
		public override void end(XMLContext context) {}
	}
	internal class IbexCustomCounterTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs) {
			FOInline inline = new FOCustomCounterInline(context.rc);
			inline.setProperties_ZOrder_Parent(attrs, context);
			// A missing counter-name only gives a warning; the inline is still appended and
			// pushed.
			if (!inline.hasProperty(PropNames.COUNTER_NAME)) {
				Logger.getLogger().warning("ibex:custom-counter element is missing the counter-name attribute");
			}
			// The inline is appended before it is pushed, so it is in the text flow and also
			// becomes the parent of nested content.
			context.saxloaderimpl.appendInlineToCurrentTextDestination(inline);
			context.push(inline);
		}
	}
	
	internal class IbexCustomCounterMaxTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs) {
			FOInline inline = new FOCustomCounterMaxInline(context.rc);
			inline.setProperties_ZOrder_Parent(attrs, context);
			if (!inline.hasProperty(PropNames.COUNTER_NAME)) {
				Logger.getLogger().warning("ibex:custom-counter-max element is missing the counter-name attribute");
			}
			context.saxloaderimpl.appendInlineToCurrentTextDestination(inline);
			context.push(inline);
		}
	}
}
