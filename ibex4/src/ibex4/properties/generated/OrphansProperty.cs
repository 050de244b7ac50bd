/*
 * Defines orphans on IntegerInherit, giving its name, a fixed id, and a starting value equal to
 * its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for orphans
    /// </summary>
    class OrphansProperty : ibex4.properties.bases.IntegerInherit
    {
        public static string getPropertyName() 
        {
            return "orphans";
        }
        
        override public short getId()
        {
            return 136;
        }
        
        /// <summary>
        /// Supplies the integer as the string "2", since setSpecified is given text here.
        /// getDefault returns the same string, so edit both together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "2");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "2";
        }
        
        /// <summary>
        /// Uses getPropertyName so the name is written once.
        /// </summary>
        override public string getName()
        {
            return OrphansProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public OrphansProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
