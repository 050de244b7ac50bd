/*
 * Defines the string-valued property named format, with numeric id 168; both the value set by
 * initialise and the value returned by getDefault are the string "1".
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for format
    /// </summary>
    class FormatProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "format";
        }
        
        override public short getId()
        {
            return 168;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Uses the same literal as getDefault, so editing only one would make the initialised
            // value differ from the reported default.
            this.setSpecified(rc, "1");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "1";
        }
        
        override public string getName()
        {
            return FormatProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public FormatProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
