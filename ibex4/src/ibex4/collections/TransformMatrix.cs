/*
 * Keeps a 2D affine transform as six coefficients, and a stack of Transform entries that are each
 * tagged with the area object they belong to. multiplyInPlace composes another matrix on the left
 * of this one. The stack pushes and pops at the end of a GenericList, so the last entry pushed is
 * the innermost one, and peek and find both search from that end. On an empty stack, pop does
 * nothing and peek returns null.
 */
using System;

using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.regions;

namespace ibex4.collections
{
	// The 6 coefficients of an affine transform:
	// [x y 1] * |a   b 0| = [newX newY 1]
	//           |c   d 0|
	//           |e   f 1|
    
    internal class TransformMatrix
    {	
		public float a;
		public float b;
		public float c;
		public float d;
		public float e;
		public float f;

		public TransformMatrix ()
		{
			return;
		}

		public TransformMatrix (float fa, float fb, float fc, float fd, float fe, float ff)
		{
			a = fa;
			b = fb;
			c = fc;
			d = fd;
			e = fe;
			f = ff;
			return;
		}

		// We multiply assuming other is the LHS
		public void multiplyInPlace (TransformMatrix other)
		{
			// The results go into locals first because every formula reads the old a to f of this;
			// writing the fields directly would mix old and new values. Example: if other is a
			// translation with e=10 and this is a scale with a=d=2, the new e is 10*2 = 20, so a
			// point x maps to (x+10)*2.
			float a, b, c, d, e, f;
			a = (other.a * this.a) + (other.b * this.c);
			b = (other.a * this.b) + (other.b * this.d);
			c = (other.c * this.a) + (other.d * this.c);
			d = (other.c * this.b) + (other.d * this.d);
			e = (other.e * this.a) + (other.f * this.c) + this.e;
			f = (other.e * this.b) + (other.f * this.d) + this.f;
			this.a = a;
			this.b = b;
			this.c = c;
			this.d = d;
			this.e = e;
			this.f = f;
		}
	}

	internal class TransformationStack
    {
		GenericList _impl = new GenericList ();

		public int size ()
		{
			return GenericList.size (_impl);
		}

		public void push (Transform transform)
		{
			_impl.push_back (transform);
		}

		/// <summary>
		/// An identity entry changes no coordinates, but it records the object so that find can
		/// stop at it.
		/// </summary>
		public void pushIdentity (ObjectWithAttributes transformed_object)
		{
			Transform t = new Transform (1, 0, 0, 1, 0, 0);
			t.transformed_object = transformed_object;
			this.push (t);
		}

		public void pop()
		{
			if (_impl.size () > 0) {
				_impl.remove_at (_impl.size () - 1);
				}
		}

		public Transform peek ()
		{
			if (_impl.size() > 0) {
				return (Transform)_impl[_impl.size () - 1];
			}
			return null;
		}

		// Returns the innermost Transform matching the basis,
		// or null if none matches.
		public Transform find (transformation_basis basis)
		{
			// With parent_object, the first pass returns the top entry whatever its object is. A
			// stack with no entries skips the loop and returns null.
			for (Int32 i = _impl.size () - 1; i >= 0; i--) { // innermost first
				ObjectWithAttributes owa = ((Transform)(_impl[i])).transformed_object;
				switch (basis) {
				case transformation_basis.parent_object:
					return (Transform)_impl[i];
				case transformation_basis.containing_reference_area_including_normals:
					if (owa is AReferenceArea) {
						return (Transform)_impl[i];
					}
					break;
				case transformation_basis.containing_reference_area:
					// Unlike the including_normals case, this case passes over normal-flow and
					// span reference areas and keeps searching outward.
					if (owa is AReferenceArea && !(owa is NormalFlowReferenceArea) && !(owa is SpanReferenceArea)) {
						return (Transform)_impl[i];
					}
					break;
				case transformation_basis.page_viewport_area:
					if (owa is PageViewportArea) {
						return (Transform)_impl[i];
					}
					break;
				}
			}
			return null;
		}

		public Transform getAt (Int32 index)
		{
			// Indices count from the bottom, so 0 is the first entry pushed. An index at or past
			// the size returns null.
			if (index < _impl.size()) {
				return (Transform)_impl[index];
			}
			return null;
		}
    }
}
