/*
 * External-destination, id 153, sits on the UriNoneInherit base and, unlike the keyword
 * properties, starts from an empty string.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for external-destination
    /// </summary>
    class ExternalDestinationProperty : ibex4.properties.bases.UriNoneInherit
    {
        public static string getPropertyName() 
        {
            return "external-destination";
        }
        
        override public short getId()
        {
            return 153;
        }
        
        /// <summary>
        /// Passes the same empty literal that getDefault returns; any change must be made in both
        /// places.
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
        /// The name comes from getPropertyName, "external-destination".
        /// </summary>
        override public string getName()
        {
            return ExternalDestinationProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ExternalDestinationProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
