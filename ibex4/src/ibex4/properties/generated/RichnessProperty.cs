/*
 * Defines the richness property on NumberInherit. It reports its name and the fixed id 17, and its
 * initialise step seeds the specified value with the text 50, which the base is left to interpret,
 * exactly as the static getDefault returns it.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for richness
    /// </summary>
    class RichnessProperty : ibex4.properties.bases.NumberInherit
    {
        public static string getPropertyName() 
        {
            return "richness";
        }
        
        override public short getId()
        {
            return 17;
        }
        
        /// <summary>
        /// The number travels as a string through setSpecified, mirroring getDefault, and both
        /// literals must change together.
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
            return RichnessProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RichnessProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
