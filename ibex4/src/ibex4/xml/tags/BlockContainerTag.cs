/*
 * Supplies the node for the block-container tag: makeBlock returns a new FOBlockContainer and does
 * not use the XML context or attributes it is given.
 */
using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class BlockContainerTag : AbstractBlockTag
	{
		public BlockContainerTag() : base() { }
		
		protected override BlockLevelNode makeBlock(RenderingContext rc, 
			XMLContext context, GenericMap attrs) 
		{
			return new FOBlockContainer(rc);
		}        
	}
}
