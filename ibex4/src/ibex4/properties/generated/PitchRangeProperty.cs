/*
 * Defines the pitch-range property on NumberInherit. It reports its name and the fixed id 15, and
 * its initialise step seeds the specified value with the text 50, which the base is left to
 * interpret, while the static getDefault returns the same string.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for pitch-range
    /// </summary>
    class PitchRangeProperty : ibex4.properties.bases.NumberInherit
    {
        public static string getPropertyName() 
        {
            return "pitch-range";
        }
        
        override public short getId()
        {
            return 15;
        }
        
        /// <summary>
        /// Passes the number as a string and not as a numeric value, matching the string form that
        /// getDefault returns.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "50");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "50";
        }
        
        override public string getName()
        {
            return PitchRangeProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PitchRangeProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
