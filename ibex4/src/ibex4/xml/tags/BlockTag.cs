/*
 * Supplies the node for the block tag: makeBlock returns a new FOBlock and does not read the
 * context or attributes it is given.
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
	internal class BlockTag : AbstractBlockTag
	{
		public BlockTag() : base() { }
		
		protected override BlockLevelNode makeBlock(RenderingContext rc,
			XMLContext context,
			GenericMap attrs) 
		{
			return new FOBlock(rc);
		}
	}
}
