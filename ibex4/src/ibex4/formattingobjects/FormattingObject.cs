using System;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.logical;
using ibex4.logging;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.constants;
using ibex4.utils.columnwidthcalcs;
using ibex4.properties;
using ibex4.utils;
using ibex4.layout;
using ibex4.regions;
using ibex4.formattingobjects.tables;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Base class for objects in the Formatting Object Tree.  Has the following
	/// properties:
	///    - it is immutable (all fields are read only)
	///    - it is fully structurally shared, so for example when an FOText
	///      becomes an FOLine  most of the attributes of the FOText can be shared
	///      by reference with the new FOLine
	/// 
	///    The basic concept is that one copy of the FOTree created by the builders exists as a
	///    sort of prototype, and then other copies with variants of it are made from that original 
	///    built copy when altered.  The FOLine created from the previous FOText for example contains 
	///    references to attributes of the same FOText. 
	/// </summary>
	internal class FormattingObject : ObjectWithAttributes, IVisitable
	{
		/// <summary>
		/// Every formatting object needs a RenderingContext from birth; the base class passes it
		/// straight through to ObjectWithAttributes.
		/// </summary>
		public FormattingObject(RenderingContext rc) : base(rc) { }
		
		/// <summary>
		/// Visiting does nothing by default, so a subclass that holds children must override this
		/// to let a visitor reach them.
		/// </summary>
		public virtual void accept(IVisitor visitor) { }
		/// <summary>
		/// Reports empty unless a subclass overrides it, so an object that adds nothing of its own
		/// is treated as having no content.
		/// </summary>
		public virtual bool empty()
		{
			return true;
		}
	}
}
