/*
 * Describes the string property "target-presentation-context", id 159, whose initial value is the
 * keyword "use-target-processing-context"; the static members give its name and default without an
 * instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for target-presentation-context
    /// </summary>
    class TargetPresentationContextProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "target-presentation-context";
        }
        
        override public short getId()
        {
            return 159;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // The keyword is stored as plain text and is the same literal getDefault returns;
            // neither calls the other, so both need editing together.
            this.setSpecified(rc, "use-target-processing-context");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "use-target-processing-context";
        }
        
        override public string getName()
        {
            return TargetPresentationContextProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public TargetPresentationContextProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
