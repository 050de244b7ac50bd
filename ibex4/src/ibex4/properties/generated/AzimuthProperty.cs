/*
 * Describes the azimuth property as a plain StringProperty whose initial value is "center", with
 * its name available both statically and per instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for azimuth
    /// </summary>
    class AzimuthProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "azimuth";
        }
        
        /// <summary>
        /// Fixed id returned by every instance of this property.
        /// </summary>
        override public short getId()
        {
            return 8;
        }
        
        /// <summary>
        /// Sets "center" through setSpecified; getDefault returns the same literal, so the two must
        /// be kept equal.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "center");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "center";
        }
        
        override public string getName()
        {
            return AzimuthProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public AzimuthProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
