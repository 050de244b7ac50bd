/*
 * Describes "stress", id 23, which is built on the NumberInherit base rather than a string base
 * and has an initial value of "50"; the static members report its name and default without an
 * instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for stress
    /// </summary>
    class StressProperty : ibex4.properties.bases.NumberInherit
    {
        public static string getPropertyName() 
        {
            return "stress";
        }
        
        override public short getId()
        {
            return 23;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // The number is given as the text "50", the same string getDefault returns, and not as
            // a numeric value.
            this.setSpecified(rc, "50");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "50";
        }
        
        override public string getName()
        {
            return StressProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public StressProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
