using System;
using xslfo.renderer;
using torbera.logging;
using torbera.interfaces;
using torbera.destinations.pdf.primitives;
using xslfo.logical;

namespace torbera.destinations.pdf
{
	internal class ForwardReferenceObject: IHasPriority,IWriteable2,IContainsForwardReference 
	{
		int					_priority = 0;
		XObjectPlaceHolder	_target		= null;
		string				_name		= null;
		ObjectWithAttributes	_source		= null;
		int _x = 0;
		int _y =0;
		/**
		* Creates a new forward reference object.
		*/
		public ForwardReferenceObject()	{}

		/**
		* Creates a new forward reference object for the object with the given name.
		*/
		public ForwardReferenceObject(string name) {
			_name = name;
		}

		public void setX(int mps) {
			_x = mps;
		}

		public void setY(int mps) {
			_y = mps;
		}

		public void writeAsPDF(RenderingContext rc, TextState pts) {
			// The constructor name is only a fallback. Once a placeholder is set, its name is
			// drawn instead.
			Name v = new Name(_name);
			if (_target != null) {
				v = _target.getName();
			}
			// The position is 0,0 unless setX and setY were called before writing.
			pts.invokeObject(rc, v, _x, _y);
		}
		
		/**
		* Sets the source object for this forward reference.
		*/
		public void setAttributeSource(ObjectWithAttributes other) {
			_source = other;
		}
		
		/**
		* Returns the name for the referenced object. No name is available,
		* so a warning is logged and an empty string is returned.
		*/
		public string getName() {
			Logger.getLogger().warning("Forward reference Object has no name");
			return "";
		}
		
		/**
		* Returns true when this forward reference has not yet been resolved.
		*/
		public bool isEmpty() {
			// Passing null to setPlaceHolder makes this empty again.
			return (_target == null);
		}
		
		/**
		* Sets the placeholder that holds the target of this forward reference. The
		* placeholder can be used to write an xobject to the document when needed.
		*/
		public void setPlaceHolder(XObjectPlaceHolder obj) {
			_target = obj;
		}
		
		/**
		* Returns the placeholder that holds the target of this forward reference.
		* This placeholder is used to write an xobject to the document when needed.
		*/ 
		public XObjectPlaceHolder getPlaceHolder() {
			return _target;
		}

		/**
		* Returns the priority of this forward reference.
		* When no priority has been set, 100 is returned.
		*/
		public int getPriority() {
			// Zero means unset, so setPriority(0) also reports 100. Any other value, negative
			// included, is returned unchanged: setPriority(5) gives 5.
			if (_priority == 0) {
				return(100);
			}
			return _priority;
		}

		/**
		* Sets the priority for this forward reference
		* @see #getPriority
		*/
		public void setPriority(int pr) {
			_priority = pr;
		}
	}
}
