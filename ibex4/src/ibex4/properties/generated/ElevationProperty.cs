/*
 * The elevation attribute is a string property with id 11 whose starting keyword is "level".
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for elevation
    /// </summary>
    class ElevationProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "elevation";
        }
        
        /// <summary>
        /// A fixed identifier, 11, returned on every call.
        /// </summary>
        override public short getId()
        {
            return 11;
        }
        
        /// <summary>
        /// Sets "level" through the inherited setSpecified; getDefault repeats the literal, so edit
        /// both together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "level");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "level";
        }
        
        override public string getName()
        {
            return ElevationProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ElevationProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
