/*
 * Defines the string-valued property named force-page-count, with the fixed numeric id 178; both
 * the value set by initialise and the value returned by getDefault are the string "auto".
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for force-page-count
    /// </summary>
    class ForcePageCountProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "force-page-count";
        }
        
        override public short getId()
        {
            return 178;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Marks the property as specified, using the same literal that getDefault returns, so
            // the two have to be changed together to stay consistent.
            this.setSpecified(rc, "auto");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "auto";
        }
        
        override public string getName()
        {
            return ForcePageCountProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ForcePageCountProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
