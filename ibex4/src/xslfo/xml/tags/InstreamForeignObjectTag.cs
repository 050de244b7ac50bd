using System;
using System.Text;
using System.Xml;

using torbera.logical;

using xslfo.renderer;
using xslfo.utils;
using xslfo.formattingobjects;
using xslfo.collections;


namespace xslfo.xml.tags
{
	
	internal class InstreamForeignObjectTag:Tag
	{
		private const short PR_CONTENT_WIDTH = 268;

		private static long _uniqueFileNameCounter;
		
		/// <summary>
		/// Gets the inner XML.
		/// Should work if we have "text" and for xml content. 
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private string getInnerXML(XmlReader reader) 
		{
			StringBuilder result = new StringBuilder();
			// read fo:instream-Object
			reader.Read();
			reader.MoveToContent();
			if (reader.NodeType == XmlNodeType.Element) 
			{
				// we assume that we get an SVG image content for the moment
				if ("svg".Equals(reader.LocalName)) 
				{
					// ReadOuterXml also advances the reader past the svg element.
					result.Append(reader.ReadOuterXml());
				} 
				else 
				{
					torbera.logging.Logger.getLogger().severe("expected fo:instream-foreign-Object to contain <svg> as only child node");
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Reads the embedded svg and appends it as an inline graphic to the current text
		/// destination.
		/// </summary>
		public override void start(XMLContext context, GenericMap attrs) 
		{
			FOInlineGraphic image = new FOInlineGraphic(context.rc);
			image.setProperties_ZOrder_Parent(attrs,context);
			//check for correct parent
			xslfo.logical.ObjectWithAttributes parent = context.saxloaderimpl.getGoingBackUpStack(typeof(FOCompositeBlock));
			if (parent == null) torbera.logging.Logger.getLogger().warning("found an fo:instream-foreign-Object not inside an fo:block");
			// -1 is kept when content-width is absent or not an integer.
			int maxWidth = -1;
			if (image.hasProperty(PR_CONTENT_WIDTH)) 
			{
				try 
				{
					maxWidth = image.get(PR_CONTENT_WIDTH).getInteger();
				} 
				catch (System.Exception) 
				{
					//Don't care maximum size as int - do nothing
				}
			}
			XmlReader reader = context.reader;
			string xml = getInnerXML(reader);
			// Static counter gives each inline svg a distinct name within the process, for example
			// inline-svg-0 then inline-svg-1.
			string fileType = new StringBuilder().Append("inline-svg-").Append(_uniqueFileNameCounter++).ToString();
			RenderingContext rc = context.assembler.getRC();
			LogicalImage img = rc.getImage(fileType, xml, maxWidth);
			// When no image is produced, nothing is appended and the graphic is dropped.
			if (img != null) 
			{
				image.setImage(img);

				img.setLogicalName(fileType);
				img.setFileName(fileType);

				context.saxloaderimpl.appendInlineToCurrentTextDestination(image);
			}
		}

		public override void end(XMLContext context) 
		{
			// Pops only an inline graphic, so other stack entries are left in place.
			if (context.peek() is FOInlineGraphic) 
			{
				context.pop();
			}
		}
	}
}
