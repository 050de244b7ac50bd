/*
 * Defines the retrieve-class-name property as a StringProperty. It reports its name and the fixed
 * id 163. Its initialise step stores an empty string as the specified value, and the static
 * getDefault returns that same empty string.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for retrieve-class-name
    /// </summary>
    class RetrieveClassNameProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "retrieve-class-name";
        }
        
        override public short getId()
        {
            return 163;
        }
        
        /// <summary>
        /// Seeds the value with the same literal that getDefault returns, and the two must be kept
        /// equal.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "";
        }
        
        override public string getName()
        {
            return RetrieveClassNameProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RetrieveClassNameProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
