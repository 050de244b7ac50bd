/*
 * Defines single-purpose property classes, each reporting its name through a static
 * getPropertyName that its getName override returns. Classes that override initialise give a
 * default by passing a string to setSpecified. PriorityProperty also marks its value as a number.
 */
namespace xslfo.properties.special
{

	using eProperty = xslfo.constants.eProperty;
	using ePropertyType = xslfo.constants.ePropertyType;


	/// <summary>
	/// Implements support for the "xmlns:fo" XML Namespace property.
	/// </summary>
	internal class xmlns_fo_Property : Property
	{

		/// <summary>
		/// There is no initialise override here, so this class sets no default value.
		/// </summary>
		public xmlns_fo_Property(xslfo.renderer.RenderingContext rc) : base(rc)
		{
		}
		/// <summary>
		/// Declared with new because it hides the base class's static of the same name. Code
		/// holding a Property reference reaches this name only through getName.
		/// </summary>
		new public static string getPropertyName()
		{
			return "xmlns:fo";
		}

		public override string getName()
		{
			return getPropertyName();
		}
	}

	/// <summary>
	/// Implements support for the "priority" XSL property.
	/// </summary>
	internal class PriorityProperty : Property
	{

		public PriorityProperty(xslfo.renderer.RenderingContext rc) : base(rc)
		{
			// Only this class here sets _type; the others keep whatever the base constructor sets.
			_type = ePropertyType.number;
		}
		new public static string getPropertyName()
		{
			return "priority";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public override void initialise(xslfo.renderer.RenderingContext rc)
		{
			setSpecified(rc, "0");
		}
	}

	/// <summary>
	/// Implements support for the "hyperlinknumber" proprietary XSL property.
	/// </summary>
	internal class HyperlinknumberProperty : Property
	{

		public HyperlinknumberProperty(xslfo.renderer.RenderingContext rc) : base(rc)
		{
		}
		new public static string getPropertyName()
		{
			return "hyperlinknumber";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public override void initialise(xslfo.renderer.RenderingContext rc)
		{
			setSpecified(rc, "0");
		}

	}

   /// <summary>
   /// Gives "underline-height" a default of "100" without setting _type.
   /// </summary>
   internal class UnderlineHeightProperty : Property
    {
        public UnderlineHeightProperty(xslfo.renderer.RenderingContext rc) : base(rc)
        {
        }

        new public static string getPropertyName()
        {
            return "underline-height";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public override void initialise(xslfo.renderer.RenderingContext rc)
        {
            setSpecified(rc, "100");
        }
    }

    /// <summary>
    /// Gives "underline-offset" a default of "600", also without setting _type.
    /// </summary>
    internal class UnderlineOffsetProperty : Property
    {
        public UnderlineOffsetProperty(xslfo.renderer.RenderingContext rc) : base(rc)
        {
        }

        new public static string getPropertyName()
        {
            return "underline-offset";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public override void initialise(xslfo.renderer.RenderingContext rc)
        {
            setSpecified(rc, "600");
        }
    }
}
