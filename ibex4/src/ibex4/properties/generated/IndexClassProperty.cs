/*
 * Defines index-class as a StringProperty. It supplies the name, a fixed id, and a starting value
 * that matches its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for index-class
    /// </summary>
    class IndexClassProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "index-class";
        }
        
        override public short getId()
        {
            return 224;
        }
        
        /// <summary>
        /// Applies the starting value through setSpecified. getDefault returns the same literal, so
        /// change both together.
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
        /// Delegates to the static getPropertyName so instance and static lookups give the same
        /// name.
        /// </summary>
        override public string getName()
        {
            return IndexClassProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public IndexClassProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
