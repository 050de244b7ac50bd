/*
 * The float attribute is a string property with id 129 that starts at "none".
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for float
    /// </summary>
    class FloatProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "float";
        }
        
        override public short getId()
        {
            return 129;
        }
        
        /// <summary>
        /// Calls setSpecified with the rendering context and "none", the same literal getDefault
        /// returns.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "none");
        }
        
        /// <summary>
        /// Static and independent of rc, so the default can be read without building an instance.
        /// </summary>
        public static string getDefault(RenderingContext rc)
        {
            return "none";
        }
        
        override public string getName()
        {
            return FloatProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public FloatProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
