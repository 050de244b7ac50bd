/*
 * Declares xmp-update-producer as a StringProperty with id 323. It defaults to the text "true",
 * which both initialise and the static getDefault supply.
 */
namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for xmp-update-producer
    /// </summary>
    class XmpUpdateProducerProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "xmp-update-producer";
        }
        
        override public short getId()
        {
            return 323;
        }
        
        /// <summary>
        /// Passes "true" to setSpecified with the rendering context; it must match getDefault.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "true");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "true";
        }
        
        override public string getName()
        {
            return XmpUpdateProducerProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public XmpUpdateProducerProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
