using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;

/*
   The fo:flow class <flow>
*/

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Represents fo:flow. It creates no areas itself, and it is empty until a child is recorded
	/// with setChildrenFound.
	/// </summary>
	class FOFlow : AbstractFlowOrStaticContent, AnObjectWhichDoesNotCreateAreas, IVisitable
	{
		
		public FOFlow (RenderingContext rc) : base (rc)
		{
	
		}
		
		

		// a xsl description for error reporting.
		override public string getDescriptionForErrorMessages() {return "flow";}
		
			
		// being able to flip this flag is convenient because we can have a flow with block level elements
		// or a flow with inline elements, when this changes the flag is flipped
		private bool _anyChildren = false;
		/// <summary>
		/// Callers set and clear this flag. Nothing in this class sets it automatically.
		/// </summary>
		public void setChildrenFound(bool b)
		{
			_anyChildren = b;
		}
		
		public bool hasAnyChildren()
		{
			return _anyChildren;
		}
		
		
			
		// part of the visitor pattern
		public void accept (IVisitor visitor)
		{
			// Pushes this flow before the visit and pops it after, so the visitor sees it as the
			// enclosing object while it visits.
			visitor.push (this);
			visitor.visit (this);
			visitor.pop();
		}

		public override bool empty()
		{
			return (!hasAnyChildren());
		}

		
	}
	
}
