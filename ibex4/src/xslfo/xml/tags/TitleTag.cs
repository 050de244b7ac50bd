/*
 * Consumes the whole title element without using it, and sets noSkipOnNextLoop because the reader
 * has already moved past the element.
 */
using xslfo.utils;
using xslfo.collections;

namespace xslfo.xml.tags
{
	internal class TitleTag:Tag
	{
		public override void  start(XMLContext context, GenericMap attrs)
		{
			System.Xml.XmlReader reader = context.reader;
			reader.ReadOuterXml();
			//completely ignore title
			context.noSkipOnNextLoop = true;
		}
	}
}
