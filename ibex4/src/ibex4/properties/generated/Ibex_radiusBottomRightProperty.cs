/*
 * Defines ibex:radius-bottom-right with id 314 on the Length base, with a default of "0pt". It is
 * one of four corner-radius classes that differ only in name and id.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for ibex:radius-bottom-right
    /// </summary>
    class Ibex_radiusBottomRightProperty : ibex4.properties.bases.Length
    {
        public static string getPropertyName() 
        {
            return "ibex:radius-bottom-right";
        }
        
        override public short getId()
        {
            return 314;
        }
        
        /// <summary>
        /// Uses the same "0pt" literal as getDefault; keep them in step.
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
        /// Returns the full name, including the "ibex:" prefix.
        /// </summary>
        override public string getName()
        {
            return Ibex_radiusBottomRightProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public Ibex_radiusBottomRightProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
