/*
 * Page object with attributes that acts as a reference area, each one holding its own
 * NonRotateableArea created with the page.
 */
using ibex4.renderer;
using ibex4.interfaces;

namespace ibex4.logical
   {
	/**
	 * A memory image of a FixedFormattingObject.
	 */
	internal class FixedLogicalPage : ObjectWithAttributes, AReferenceArea
	   {
		public NonRotateableArea nonrotateablearea = new NonRotateableArea();
	
	
		public FixedLogicalPage(RenderingContext rc) : base(rc) { }
		}
   }
