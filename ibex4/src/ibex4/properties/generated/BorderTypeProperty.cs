/*
 * Declares border-type as a StringProperty with id 334. Its initial value is the literal word
 * "default", which is stored as an ordinary string. The static members expose the name and default
 * without constructing the class.
 */
namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-type
    /// </summary>
    class BorderTypeProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "border-type";
        }
        
        override public short getId()
        {
            return 334;
        }
        
        /// <summary>
        /// The value "default" here is just the starting string; getDefault must return the same
        /// text.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "default");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "default";
        }
        
        override public string getName()
        {
            return BorderTypeProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderTypeProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
