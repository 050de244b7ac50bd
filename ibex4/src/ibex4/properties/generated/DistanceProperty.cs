/*
 * The distance attribute is a Length property with id 176 that starts at "0pt".
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for distance
    /// </summary>
    class DistanceProperty : ibex4.properties.bases.Length
    {
        public static string getPropertyName() 
        {
            return "distance";
        }
        
        override public short getId()
        {
            return 176;
        }
        
        /// <summary>
        /// Uses the same literal as getDefault; changing only one would make the initial and
        /// reported defaults differ.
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
        /// Delegates to the static name getter, which returns "distance", so the name is defined
        /// once.
        /// </summary>
        override public string getName()
        {
            return DistanceProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public DistanceProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
