/*
 * Compound keep property built from within-line, within-column and within-page components. Each is
 * created and initialised in the constructor, so all three carry their defaults before any value
 * is specified. get and the typed getters return the components; setSpecified gives all three the
 * same string, and dumpAttributes forwards to each in page, column, line order.
 */
using System;

using xslfo.properties.validation;
using xslfo.constants;
using xslfo.renderer;
using xslfo.utils.helpers;
using xslfo.logical;
using torbera.exceptions;

// Automatically generated from property_compound_template.cs.txt by redgen
namespace xslfo.properties.compound
{
	internal abstract class KeepInherit :  Property , xslfo.interfaces.ACompoundProperty {
	private const int KEEP_WITHIN_COLUMN = 278;
	private const int KEEP_WITHIN_PAGE = 279;
	private const int KEEP_WITHIN_LINE = 280;

	private 	KeepWithinLineProperty _withinLine;
	private		KeepWithinColumnProperty _withinColumn;
	private		KeepWithinPageProperty _withinPage;
	
		public KeepInherit (RenderingContext rc) : base (rc) {
			 _withinLine = new KeepWithinLineProperty(rc);
			 _withinColumn = new KeepWithinColumnProperty(rc);
			 _withinPage = new KeepWithinPageProperty(rc);
			 _type = ePropertyType.keep;
			 // Initialisation follows construction of all three, so each component holds its
			 // initial value even if setSpecified is never called.
			 _withinLine.initialise(rc);
			 _withinColumn.initialise(rc);
			 _withinPage.initialise(rc);
		}
		public override Property get(int id) {
			switch (id) {
				case KEEP_WITHIN_COLUMN:
					return _withinColumn;
				case KEEP_WITHIN_LINE:
					return _withinLine;
				case KEEP_WITHIN_PAGE:
					return _withinPage;
				default:
					// Unknown ids throw, with the numeric id in the message.
					throw new TORBERAException("No such attribute '" + id +"'");
			}    
		}
		
		public override void setSpecified(RenderingContext rc, String s) {
			_withinLine.setSpecified(rc,s);
			_withinPage.setSpecified(rc,s);
			_withinColumn.setSpecified(rc,s);
		}

		public KeepWithinLineProperty getWithinLine() {
			return _withinLine;
		}

		public KeepWithinColumnProperty getWithinColumn() {
			return _withinColumn;
		}

		public KeepWithinPageProperty getWithinPage() {
			return _withinPage;
		}
		
		
		public override void dumpAttributes() {
			_withinPage.dumpAttributes();
			_withinColumn.dumpAttributes();
			_withinLine.dumpAttributes();
		}
		
	}
}
