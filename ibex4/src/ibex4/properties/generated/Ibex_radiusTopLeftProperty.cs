/*
 * Defines ibex:radius-top-left with id 311 on the Length base, defaulting to "0pt". Its static and
 * instance members report the same name and default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for ibex:radius-top-left
    /// </summary>
    class Ibex_radiusTopLeftProperty : ibex4.properties.bases.Length
    {
        public static string getPropertyName() 
        {
            return "ibex:radius-top-left";
        }
        
        override public short getId()
        {
            return 311;
        }
        
        /// <summary>
        /// Passes "0pt" with the rendering context; getDefault must return the same text.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0pt");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "0pt";
        }
        
        /// <summary>
        /// The name carries the "ibex:" prefix and its colon.
        /// </summary>
        override public string getName()
        {
            return Ibex_radiusTopLeftProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public Ibex_radiusTopLeftProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
