/*
 * Base for PDF pattern dictionaries. writeAsPDF adds the Type Pattern entry and lets the subclass
 * add its own entries through addChildEntries before the base writer runs.
 * getInvocationInstruction returns the content-stream operators that select the Pattern colour
 * space and then this pattern by its name: cs and scn for fill, CS and SCN for stroke.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.maths.shading;

namespace ibex4.destinations.pdf.maths.patterns
{
	using System;
	using System.Text;

	using ibex4.interfaces;
	using logging;
	using primitives;
	using ibex4.collections;
	using ibex4.renderer;
	using destinations;
	using constants;
	using properties;
	using formattingobjects;

    abstract class ComplexPattern : MathObject
	{
		protected int _patternType = 2;
		protected int _paintType = 2;
		protected int _tilingType = 1;
		protected double _xStep = -1d;
		protected double _yStep = -1d;
		protected ResourcesDictionary _resources;
		protected GenericList _bbox;
		protected AbstractShadingPattern _shading = null;
		protected GenericList _xUID;
		protected GenericList _matrix;
		protected StringBuilder _patternDataStream;

		public String getInvocationInstruction (bool fillNotStroke)
		{
			if (fillNotStroke) {
				return "/Pattern cs /" + getNamedPDFObjectName () + " scn \n";
			}
			else {
				return "/Pattern CS /" + getNamedPDFObjectName () + " SCN \n";
			}
		}

	    override public void writeAsPDF(RenderingContext rc) {
      
			addEntry (Names.TYPE, Names.PATTERN);
			
			addChildEntries (rc);

			base.writeAsPDF(rc);			
		}

		protected abstract void addChildEntries (RenderingContext rc);

	}
}
