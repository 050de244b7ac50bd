/*
 * Holds the element-name-to-tag map that subclasses fill and dispatch through.
 */
namespace xslfo.xml {
	using xslfo.interfaces;
	using xslfo.collections;
	using xslfo.utils;


	internal class XMLLoader 
	{
		protected GenericMap _elements = new GenericMap();
		

	}
}
