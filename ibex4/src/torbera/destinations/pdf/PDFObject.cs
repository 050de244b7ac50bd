/*
 * Base for every PDF object. It carries the object number used in its obj header and in
 * references, and writes itself through a RenderingContext. It draws a number from an
 * ObjectNumberer only while that number is still zero.
 */
using System;
using System.Text;
using xslfo.collections;
using xslfo.logical;
using xslfo.renderer;
using torbera.exceptions;
using torbera.interfaces;
using torbera.layout.formatting.logical;
using torbera.resources;
using torbera.utils;
using torbera.utils.exceptions;

namespace torbera.destinations.pdf
{
	abstract class PDFObject : IWriteable, IHasReference, ICloneable
	{
		private int _number;

		///<summary>writes the object as a PDF object.
		///</summary>
		public abstract void writeAsPDF (RenderingContext rc);

		public PDFObject (int number)
		{
			_number = number;
		}

		public void setNumber (int n)
		{
			_number = n;
		}

		/// <summary>
		/// Zero means unnumbered; an object that already has a number keeps it, so repeated calls
		/// draw at most one number.
		/// </summary>
		public PDFObject setNumberIfZero (ObjectNumberer on)
		{
			if (on != null) {
				if (_number == 0) {
					setNumber (on.getNext ());
				}
			}
			return this;
		}

		public PDFObject setNumberIfZero (RenderingContext rc)
		{
			if (_number == 0) {
				ObjectNumberer on = rc.getObjectNumberer ();
				if (on != null) {
					setNumber (on.getNext ());
				}
			}
			return this;
		}

		public int getNumber ()
		{
			return _number;
		}

		public void getReference (RenderingContext rc)
		{
			// Writes an indirect reference such as 12 0 R, with generation always 0.
			rc.write (_number);
			rc.write (" 0 R ");
		}

		private void open (StringBuilder buff)
		{
			buff.Append (_number).Append (" 0 obj\n");
		}

		private void close (StringBuilder buff)
		{
			buff.Append ("endobj\n\n");
		}

		public virtual GenericList getRenderedObjects (RenderingContext rc)
		{
			GenericList gl = new GenericList ();
			// The object gets its number before it is wrapped in the single RenderedObject
			// returned.
			setNumberIfZero (rc);
			gl.Add (new RenderedObject (rc, this));
			return gl;
		}

		public virtual Object Clone ()
		{
			try {
				PDFObject clone = (PDFObject)MemberwiseClone();
				return clone;
			}
			catch (Exception e) {
				throw new TORBERAException (e);
			}
		}

		public virtual void freeSpace ()
		{
             
        }
	}
}
