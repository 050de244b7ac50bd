using System;

namespace ibex4.utils.helpers
{
	/// <summary>
	/// impmentation of virtual constructor pattern from "Effective C++"
	/// </summary>
	abstract class ClassHelper
	{
		/// <summary>
		/// check to see if two instances come from the same class
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		public static bool sameClass(object a, object b)
		{
			// A null on either side gives false, even when both are null.
			if (a == null || b == null)
				return false;

			// Only the exact runtime type counts; a subclass and its base class are treated as
			// different classes.
			if (a.GetType().Equals(b.GetType()))
				return true;

			return false;
		}

		/// <summary>
		/// this method is a virtual constructor type thatemulates the :clone method in C++
		/// this function will create a new instance of th class of whichever instance
		/// calls this function
		/// you must declare the basic virtual constructor in your function 
		/// 
		/// i.e.,
		/// NumberClass createNew() { return (NumberClass)createObjectOfSameClass(this); }
		/// </summary>
		public static object createObjectOfSameClass(object invoker)
		{
			object new_object = null;
			object[] params_return = new object[] { };

			Type object_type = invoker.GetType();
			Type[] ctor_args = new Type[] { };

			// create new object
			System.Reflection.ConstructorInfo c_info = object_type.GetConstructor(ctor_args);
			// The type needs a public constructor with no parameters, otherwise this throws.
			if (c_info == null)
			{
				throw new Exception("error type '" + object_type.Name + "' does not have a no-argument constructor");
			}

			// The new instance is built freshly by that constructor, and no fields are copied from
			// the invoker.
			new_object = c_info.Invoke(params_return);
			return new_object;
		}
	}
}
