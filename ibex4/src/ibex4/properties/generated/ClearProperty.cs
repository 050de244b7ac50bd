/*
 * A string property for the clear attribute, with id 128 and the starting keyword "none".
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for clear
    /// </summary>
    class ClearProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "clear";
        }
        
        override public short getId()
        {
            return 128;
        }
        
        /// <summary>
        /// Sets the starting value through the inherited setSpecified with the rendering context;
        /// keep the literal equal to getDefault's "none".
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "none");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "none";
        }
        
        /// <summary>
        /// Returns the static getPropertyName result, so a rename needs only one edit.
        /// </summary>
        override public string getName()
        {
            return ClearProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ClearProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
