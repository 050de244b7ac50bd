/*
 * Compound property with a block-progression and an inline-progression component, each created in
 * the constructor. get returns a component by id and throws for any other id, and setSpecified
 * gives both components the same specified string.
 */
using System;

using xslfo.properties.validation;
using xslfo.constants;
using xslfo.renderer;
using xslfo.utils.helpers;
using xslfo.logical;
using xslfo.properties.generated;
using torbera.exceptions;

// Automatically generated from property_compound_template.cs.txt by redgen
namespace xslfo.properties.compound
{
	internal abstract class BorderSeparationCompoundProperty :  Property , xslfo.interfaces.ACompoundProperty {
	private const int BSEP_INLINE_PROGRESSION_DIRECTION = 259;
	private const int BSEP_BLOCK_PROGRESSION_DIRECTION = 260;

	private 					   Property
							 _blockDirection;
	private 					   Property
							 _inlineDirection;
	
		public BorderSeparationCompoundProperty (RenderingContext rc) : base (rc) {
			 _blockDirection = new 
			                   BsepBlockProgressionDirectionProperty(rc);
			 _inlineDirection = new 
			                   BsepInlineProgressionDirectionProperty(rc);
			 _type = ePropertyType.border_separation_compound;
		}
		public override Property get(int id) {
			switch (id) {
				case BSEP_BLOCK_PROGRESSION_DIRECTION:
					return _blockDirection;
				case BSEP_INLINE_PROGRESSION_DIRECTION:
					return _inlineDirection;
				default:
					// The message joins the property's own name and the entry of Ids.names for the
					// requested id.
					throw new TORBERAException("No attribute is called '"
							+ getName() + "." + Ids.names[id]
						);
			}
		}
		
		/// <summary>
		/// A single value therefore sets both directions alike; the components share no state
		/// beyond that.
		/// </summary>
		public override void setSpecified(RenderingContext rc, String s) {
			_blockDirection.setSpecified(rc,s);
			_inlineDirection.setSpecified(rc,s);
		}
	}
}
