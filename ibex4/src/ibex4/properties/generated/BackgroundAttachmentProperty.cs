/*
 * Describes background-attachment as a StringProperty whose initialise call sets the value
 * "scroll", the same string getDefault reports.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for background-attachment
    /// </summary>
    class BackgroundAttachmentProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "background-attachment";
        }
        
        override public short getId()
        {
            return 26;
        }
        
        /// <summary>
        /// This literal and the one in getDefault are separate copies of "scroll"; changing one
        /// alone makes initialised instances disagree with the reported default.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "scroll");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "scroll";
        }
        
        /// <summary>
        /// Delegates to getPropertyName so the static and instance names cannot differ.
        /// </summary>
        override public string getName()
        {
            return BackgroundAttachmentProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BackgroundAttachmentProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
