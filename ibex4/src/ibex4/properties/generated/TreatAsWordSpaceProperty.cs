/*
 * Describes the string property "treat-as-word-space", id 123, whose value starts at "auto";
 * getName forwards to the static getPropertyName, so the instance name and the static name cannot
 * differ.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for treat-as-word-space
    /// </summary>
    class TreatAsWordSpaceProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "treat-as-word-space";
        }
        
        override public short getId()
        {
            return 123;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Hard-codes the value getDefault returns, so both lines have to be changed together
            // to keep the default consistent.
            this.setSpecified(rc, "auto");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "auto";
        }
        
        override public string getName()
        {
            return TreatAsWordSpaceProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public TreatAsWordSpaceProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
