/*
 * Describes background-image on the UriNoneInherit base; an initialised instance starts at "none",
 * which getDefault also returns.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for background-image
    /// </summary>
    class BackgroundImageProperty : ibex4.properties.bases.UriNoneInherit
    {
        public static string getPropertyName() 
        {
            return "background-image";
        }
        
        override public short getId()
        {
            return 28;
        }
        
        /// <summary>
        /// Passes "none" to the UriNoneInherit setSpecified; the same literal appears in
        /// getDefault, so edit both together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "none");
        }
        
        /// <summary>
        /// The RenderingContext parameter is not read; the default is the constant "none".
        /// </summary>
        public static string getDefault(RenderingContext rc)
        {
            return "none";
        }
        
        override public string getName()
        {
            return BackgroundImageProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BackgroundImageProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
