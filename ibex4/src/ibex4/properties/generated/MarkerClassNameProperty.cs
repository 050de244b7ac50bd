/*
 * Defines marker-class-name as a StringProperty, providing its name, a fixed id, and a starting
 * value identical to its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for marker-class-name
    /// </summary>
    class MarkerClassNameProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "marker-class-name";
        }
        
        override public short getId()
        {
            return 162;
        }
        
        /// <summary>
        /// Seeds the value through setSpecified with the literal getDefault also returns. The two
        /// must change together to stay equal.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "";
        }
        
        /// <summary>
        /// Returns the static name so both lookups agree.
        /// </summary>
        override public string getName()
        {
            return MarkerClassNameProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public MarkerClassNameProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
