/*
 * Describes the string property "starting-state", id 157, whose initial value is "show"; the
 * static members expose its name and default without an instance, and the overrides expose them
 * for each instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for starting-state
    /// </summary>
    class StartingStateProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "starting-state";
        }
        
        override public short getId()
        {
            return 157;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Keeps "show" in step with getDefault by hand, because this line does not call it.
            this.setSpecified(rc, "show");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "show";
        }
        
        override public string getName()
        {
            return StartingStateProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public StartingStateProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
