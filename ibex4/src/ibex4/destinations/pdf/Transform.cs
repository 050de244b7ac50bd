namespace ibex4.destinations.pdf
{
	using System;
	using System.Drawing.Drawing2D;
	using ibex4.constants;
	using ibex4.collections;
	using ibex4.logical;
	using ibex4.renderer;

	/// <summary>
	/// An affine matrix applied to row vectors: a point (x, y) maps to (x*m11 + y*m21 + dx, x*m12 +
	/// y*m22 + dy).
	/// </summary>
	class Transform
	{
		public float m11, m12, m21, m22, dx, dy;

		/// <summary>
		/// Set only by the constructor that takes a transformee; the copy and Matrix constructors
		/// leave it null.
		/// </summary>
		public ObjectWithAttributes transformed_object = null;

		// Construct an Transform.  The general Transform is a matrix of the following form:
		//
		//   [ m11 m12 0 ]
		//   [ m21 m22 0 ]
		//   [ dx  dy  1 ]
		//
		// A Transform can transform a point from the local coordinates of the element
		// in question into the coordinates of the page.

		public Transform(float inM11, float inM12, float inM21, float inM22,
			float inDX, float inDY, ObjectWithAttributes transformee)
		{
			m11 = inM11;
			m12 = inM12;
			m21 = inM21;
			m22 = inM22;
			dx = inDX;
			dy = inDY;
			transformed_object = transformee;
		}

		public Transform(float inM11, float inM12, float inM21, float inM22,
			float inDX, float inDY)
		{
			m11 = inM11;
			m12 = inM12;
			m21 = inM21;
			m22 = inM22;
			dx = inDX;
			dy = inDY;
		}

		// Construct an Transform from another
		public Transform(Transform other)
		{
			m11 = other.m11;
			m12 = other.m12;
			m21 = other.m21;
			m22 = other.m22;
			dx = other.dx;
			dy = other.dy;
		}

		/**
			Construct a Transform from the elements of a System.Drawing matrix.
		*/
		public Transform(Matrix other)
		{
			// Matrix.Elements is ordered m11, m12, m21, m22, dx, dy, matching the fields.
			m11 = other.Elements[0];
			m12 = other.Elements[1];
			m21 = other.Elements[2];
			m22 = other.Elements[3];
			dx = other.Elements[4];
			dy = other.Elements[5];
		}

		/**
			Create a transform which rotates counter clockwise by the given angle
			and moves things by x, y.
		*/
		public Transform(int x, int y, float rotation_counter_clockwise_degrees) // assume we do not need to accumulate here
		{
			// For 90 degrees, m11 and m22 are close to 0, m12 is 1 and m21 is -1.
			double R = degreeToRadian(rotation_counter_clockwise_degrees);
			float cos = (float)Math.Cos(R);
			float sin = (float)Math.Sin(R);

			m11 = cos;
			m12 = sin;
			m21 = -sin;
			m22 = cos;
			dx = x;
			dy = y;
		}

		public static double degreeToRadian(double degree)
		{
			// Radians = degrees * PI/180
			return (Math.PI / 180.0) * degree;
		}

		public static double radiansToDegrees(double rads)
		{
			// Degrees = radians * 180/PI
			return (180.0 / Math.PI) * rads;
		}

		/**
 			Apply another transform to this transform via a matrix multiplication, e.g.
			in conformance to the forumlae:

			 om1 om2 0   m1 m2 0     h  n  0
			 om3 om4 0 * m3 m4 0  =  i  p  0
			 om5 om6 1   m5 m6 1     j  r  1
		*/
		public void multiply(float om11, float om12, float om21, float om22,
			float omdx, float omdy)
		{
			// Computes (other) times (this), so the given transform acts first, in the parent's
			// local space. For example, with this as a translation by (100, 50), multiplying by
			// (1,0,0,1,10,-20) gives dx 110 and dy 30.
			float new_m11 = om11*m11 + om12*m21;
			float new_m12 = om11*m12 + om12*m22;
			float new_m21 = om21*m11 + om22*m21;
			float new_m22 = om21*m12 + om22*m22;
			float new_dx = omdx*m11 + omdy*m21 + dx;
			float new_dy = omdx*m12 + omdy*m22 + dy;

			// After our calculations, copy the values into this transform
			m11 = new_m11;
			m12 = new_m12;
			m21 = new_m21;
			m22 = new_m22;
			dx = new_dx;
			dy = new_dy;
		}

		/**
			A convenience method which is a version of multiply which doesn't require
			the user to break the other matrix into its constituents.
		*/
		public void multiply(Transform other)
		{
			this.multiply(other.m11, other.m12, other.m21, other.m22, other.dx, other.dy);
		}

		/**
			A convenience method which creates a temporary rotation matrix, then multiplies this
			matrix by that matrix. This improves code readability, to a degree.
		*/
		public void multiply(int x, int y, float rotation_counter_clockwise_degrees) // assume we do not need to accumulate here
		{
			double R = degreeToRadian(rotation_counter_clockwise_degrees);
			float cos = (float)Math.Cos(R);
			float sin = (float)Math.Sin(R);

			// Implemented in terms of matrix multiplication
			this.multiply(cos, sin, -sin, cos,
				(float)x, (float)y);
		}

		public void transformPoint(XY point)
		{
			float x;
			float y;
			
			if (point == null)
			{
				return;
			}
			x = point.ax;
			y = point.ay;
			// The casts truncate toward zero; 2.9 becomes 2 and -2.9 becomes -2.
			point.ax = (int)(x*m11 + y*m21 + dx);
			point.ay = (int)(x*m12 + y*m22 + dy);
		}

		/// <summary>
		/// Sets entries smaller than 1e-11 in magnitude to exactly zero.
		/// </summary>
		public void fixupExponents()
		{
			float tiny = (float)0.00000000001;

			if (Math.Abs(m11) < tiny)
				m11 = 0.0f;
			if (Math.Abs(m12) < tiny)
				m12 = 0.0f;
			if (Math.Abs(m21) < tiny)
				m21 = 0.0f;
			if (Math.Abs(m22) < tiny)
				m22 = 0.0f;
			if (Math.Abs(dx) < tiny)
				dx = 0.0f;
			if (Math.Abs(dy) < tiny)
				dy = 0.0f;
		}
	}

	class AllocationTransform : Transform
	{
		public AllocationTransform(float inM11, float inM12, float inM21, float inM22,
			float inDX, float inDY, ObjectWithAttributes transformee) : base(inM11, inM12, inM21, inM22,
			inDX, inDY, transformee)
		{
		}

	}

	class BorderTransform : Transform
	{
		public BorderTransform(float inM11, float inM12, float inM21, float inM22,
			float inDX, float inDY, ObjectWithAttributes transformee) : base(inM11, inM12, inM21, inM22,
			inDX, inDY, transformee)
		{
		}
	}

	class ContentTransform : Transform 
	{
		public ContentTransform(float inM11, float inM12, float inM21, float inM22,
			float inDX, float inDY, ObjectWithAttributes transformee) : base(inM11, inM12, inM21, inM22,
			inDX, inDY, transformee)
		{
		}
	}

	/// <summary>
	/// Closes the graphics state that a transform push opened; each one must match a push.
	/// </summary>
	class TransformPop : GraphicObject // just a tag, not really an inline as much as a bracket
	{
		public TransformPop() : base()
		{
		}
	
		public override void writeAsPDF(RenderingContext rc, TextState pts)
		{
			pts.popGraphicsState(rc);
		}
	}

	abstract class TransformationHelper
	{
		/**
			This method works by first creating a trivial transformation,
			transforms a point to be constructed according to the attributes
			of the ObjectWithAttributes.
		*/
		public static Transform makeContentTransform(TransformationStack transform_stack, ObjectWithAttributes transformee)
		{
			// Always starts from the parent object's transform, whatever basis the transformee
			// names.
			Transform parent = transform_stack.find(transformation_basis.parent_object);
			Transform xform = new ContentTransform
				(
				parent.m11, parent.m12, parent.m21, parent.m22, parent.dx, parent.dy, // parent transform membership
				transformee																// transformee
				);

			// The exact comparison with zero takes the translation path only for no rotation at
			// all.
			if (transformee.content_rotation_ccw_degrees == 0.0f)	// This is the fast, most accurate case.
			{
				// Without rotation, we perform a direct translation by the content
				// offsets rather than using trigonometry.
				xform.multiply(1, 0, 0, 1,
					(float)transformee.content_offset_left_edge,
					-(float)transformee.content_offset_top_edge);
			}
			else    // concession to rotation, using the object's origin which is stored as a member variable
			{
				xform.multiply(transformee.content_origin_offset_x,
					-transformee.content_origin_offset_y,
					transformee.content_rotation_ccw_degrees);
			}
			return xform;
		}

		/**
			This method works by first creating a trivial adjustment,
			transforms a point to be constructed according to the attributes
			of the ObjectWithAttributes.
		*/
		public static Transform makeAllocationTransform(TransformationStack tstack, ObjectWithAttributes transformee)
		{
			Transform parent = tstack.find(transformee.transform_basis);			
			Transform xform = new AllocationTransform(
				parent.m11, parent.m12, parent.m21, parent.m22, parent.dx, parent.dy,
				transformee												// transformee
				);

			xform.multiply(1, 0, 0, 1,
				(float)transformee.allocation_offset_left_edge,
				-(float)transformee.allocation_offset_top_edge);
			return xform;
		}

		public static Transform makeTransform(TransformationStack transform_stack, ObjectWithAttributes transformee, 
			int delta_x, int delta_y)
		{
			// Starts from the current top of the stack; delta_y is negated for the same upward y
			// axis.
			Transform parent = transform_stack.peek();
			Transform xform = new Transform(parent.m11, parent.m12, parent.m21, parent.m22, parent.dx, parent.dy, transformee);

			xform.multiply(1, 0, 0, 1,
				(float)delta_x, -(float)delta_y);
			return xform;
		}

		public static Transform makeBorderTransform(TransformationStack transform_stack, ObjectWithAttributes transformee, 
			int delta_x, int delta_y)
		{
			Transform parent = transform_stack.peek();
			Transform xform = new BorderTransform(parent.m11, parent.m12, parent.m21, parent.m22, parent.dx, parent.dy, transformee);

			xform.multiply(1, 0, 0, 1,
				(float)delta_x, -(float)delta_y);
			return xform;
		}

		public static bool getElementIsInsideRegion(ibex4.regions.FORegion region, ObjectWithAttributes element)
		{
			if (region == null || element == null)
			{
				return false;
			}

			// The element's local origin is mapped into region coordinates, then flipped to
			// downward y and moved to its bottom edge before the test.
			ibex4.destinations.pdf.Transform element_to_region = element.getTransformToContainingRegion();
			ibex4.logical.XY pt = new ibex4.logical.XY(0,0);
			
			element_to_region.transformPoint(pt);
			// Flip the y axis and move the point down by the element's block
			// progression dimension before testing it against the region.
			pt.ay = -pt.ay;
			pt.ay += element.allocation_block_progression_dimension;

			if (region.containsPoint(pt))
			{
				return true;
			}

			return false;
		}

		/**
			Decides whether the element's transformed origin, moved down by its
			block progression dimension, lies inside the main reference area.
		*/
		public static bool getElementIsInsideMainReferenceArea(ibex4.regions.MainReferenceArea mra, ObjectWithAttributes element)
		{
			if (mra == null || element == null)
			{
				return false;
			}

			ibex4.destinations.pdf.Transform element_to_region = element.getTransformToContainingMainReferenceArea();
			ibex4.logical.XY pt = new ibex4.logical.XY(0,0);
			
			element_to_region.transformPoint(pt);
			// Flip the y axis and move the point down by the element's block
			// progression dimension before testing it against the area.
			pt.ay = -pt.ay;
			pt.ay += element.allocation_block_progression_dimension;

			if (mra.containsPoint(pt))
			{
				return true;
			}

			return false;
		}
	}
}
