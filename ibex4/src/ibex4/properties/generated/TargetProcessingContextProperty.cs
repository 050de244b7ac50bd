/*
 * Describes the string property "target-processing-context", id 160, whose value starts as
 * "document-root"; getName forwards to the static getPropertyName, so the instance name and the
 * static name stay equal.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for target-processing-context
    /// </summary>
    class TargetProcessingContextProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "target-processing-context";
        }
        
        override public short getId()
        {
            return 160;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Sets the same literal getDefault returns; since neither calls the other, a new
            // default must be written in both.
            this.setSpecified(rc, "document-root");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "document-root";
        }
        
        override public string getName()
        {
            return TargetProcessingContextProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public TargetProcessingContextProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
