/*
 * Handles the start of the PDF/X element while reading. It first creates and registers a node on
 * the rendering context and pushes it onto the event context. It then fills the PDF/X settings
 * from the element's attributes: a mandatory colour profile file, a switch to CMYK, and defaults
 * for the registry name, info and output-condition fields. Any failure is logged, and PDF/X output
 * is turned off instead of stopping the read.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.reading.pdfx
{
	/// <summary>Summary description for PDFXEventHandler.</summary>
	internal class PDFXEventHandler : XMLEventHandler
	{

		public PDFXEventHandler()
		{
		}

		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			PDFXNode node = new PDFXNode(rc);
			rc.setPDFXNode(node);
			node.createProperties(evnt.context, evnt.attrs);
			// The node is pushed before the try block, so it stays on the context stack even if
			// PDF/X setup fails.
			evnt.context.push(node);
			try
			{
				PDFXInfo pdfx_info = rc.getPDFXInfo();
				pdfx_info.colorProfileFileName = evnt.attrs.getString("color-profile-file-name");
				if (StringHelper.empty(pdfx_info.colorProfileFileName))
				{
					throw new Exception("attribute color-profile-file-name is mandatory when using ibex:pdfx");
				}
				GenericList baseuris = rc.getDocument().getBaseUri_XML();
				string base_uri = null;
				if (baseuris != null && baseuris.size() >0)
				{
					base_uri = (string) baseuris.first();
				}
				string file_prefix = "file:///";
				int file_prefix_length = file_prefix.Length;
				if (base_uri != null && base_uri.StartsWith(file_prefix)) {
					base_uri = base_uri.Substring(file_prefix_length, base_uri.Length - file_prefix_length);
				}

				if (!IOHelper.FileExists(pdfx_info.colorProfileFileName))
				{
					// maybe its relative to the location of the input file
					pdfx_info.colorProfileFileName = base_uri + "/" + pdfx_info.colorProfileFileName;
					if (!IOHelper.FileExists(pdfx_info.colorProfileFileName))
					{
						// The message reports the combined path, since the name was already
						// overwritten.
						throw new Exception("specified color profile file [" + pdfx_info.colorProfileFileName + "] does not exist");
					}
				}
				eDocumentColorSpace space = rc.getDocumentColorSpace();
				if (space != eDocumentColorSpace.CMYK)
				{
					Logger.getLogger().info("setting color space to CMYK to support PDF/X");
					// PDF/X output needs CMYK, so the document's colour space is changed here and
					// is not restored if a later step throws.
					rc.getDocument().setColorSpaceCMYK();
				}
				string registry_uri = evnt.attrs.getString("registry-name");
				// A null or empty registry name falls back to a fixed default, which is logged.
				if (registry_uri == null || registry_uri.Length == 0)
				{
					registry_uri = "http://www.color.org";
					Logger.getLogger().info("defaulting pdf/x registry name to " + registry_uri);
				}
				pdfx_info.registryName = registry_uri;
				string str_info = evnt.attrs.getString("info");
				// Blank optional attributes get fixed defaults: "none", "Custom" and "Not
				// specified".
				if (str_info == null || str_info.Length == 0)
				{
					str_info = "none";
				}
				pdfx_info.info = str_info;
				string value_str = evnt.attrs.getString("output-condition-identifier");
				if (value_str == null || value_str.Length == 0)
				{
					value_str = "Custom";
				}
				pdfx_info.outputConditionIdentifier = value_str;
				value_str = evnt.attrs.getString("output-condition");
				if (value_str == null || value_str.Length == 0)
				{
					value_str = "Not specified";
				}
				pdfx_info.outputCondition = value_str;
				Logger.getLogger().info("creating PDF/X file");
				// This is reached only when every step above succeeded.
				rc.setCreatingPDFXFile (true);
			}
			catch (Exception e)
			{
				Logger.getLogger().warning(e.Message + " - Cannot create PDF/X file", e);
				// Any exception above, including a missing or blank profile, ends up here and
				// turns PDF/X output off.
				rc.setCreatingPDFXFile (false);
			}
		}

	}
}
