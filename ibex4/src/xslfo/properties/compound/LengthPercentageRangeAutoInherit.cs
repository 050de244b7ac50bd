/*
 * Range property with minimum, optimum and maximum components, itself derived from
 * LengthPercentageAutoInherit. The constructor creates and initialises all three; get returns one
 * by id and throws for any other, setSpecified gives all three the same string, and dumpAttributes
 * forwards to minimum, optimum and maximum in that order.
 */
using System;

using xslfo.properties.validation;
using xslfo.properties.bases;
using xslfo.constants;
using xslfo.renderer;
using xslfo.utils.helpers;
using xslfo.logical;
using torbera.exceptions;

// Automatically generated from property_compound_template.cs.txt by redgen
namespace xslfo.properties.compound
{
	internal abstract class LengthPercentageRangeAutoInherit :  xslfo.properties.bases.LengthPercentageAutoInherit , xslfo.interfaces.ACompoundProperty {
	private const int RANGE_MINIMUM = 281;
	private const int RANGE_MAXIMUM = 282;
	private const int RANGE_OPTIMUM = 283;

	private 						xslfo.properties.generated.RangeMaximumProperty
							 _maximum;
	private 						xslfo.properties.generated.RangeOptimumProperty
							 _optimum;
	private 						xslfo.properties.generated.RangeMinimumProperty
							 _minimum;
	 
		public LengthPercentageRangeAutoInherit (RenderingContext rc) : base (rc) {
			 _maximum = new 
			                   xslfo.properties.generated.RangeMaximumProperty(rc);
			 _optimum = new 
			                   xslfo.properties.generated.RangeOptimumProperty(rc);
			 _minimum = new 
			                   xslfo.properties.generated.RangeMinimumProperty(rc);
			 // Initialisation happens right after creation, so every component has its initial
			 // value before any specified value arrives.
			 _maximum.initialise(rc);
			 _minimum.initialise(rc);
			 _optimum.initialise(rc);
		}
		public override Property get(int id) {
			switch (id) {
				case RANGE_MINIMUM:
					return _minimum;
				case RANGE_MAXIMUM:
					return _maximum;
				case RANGE_OPTIMUM:
					return _optimum;
				default:
					// The message gives the numeric id, not a name.
					throw new TORBERAException("No attribute is called '"
							+ getName() + "." + id
						);
			}
		}
		
		/// <summary>
		/// A single value makes minimum, optimum and maximum all equal to it.
		/// </summary>
		public override void setSpecified(RenderingContext rc, String s) {
			_maximum.setSpecified(rc,s);
			_minimum.setSpecified(rc,s);
			_optimum.setSpecified(rc,s);
		}
		
		
		public override void dumpAttributes() {
			_minimum.dumpAttributes();
			_optimum.dumpAttributes();
			_maximum.dumpAttributes();
		}
	}
}
