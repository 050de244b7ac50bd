/*
 * Describes the string property "target-stylesheet", id 161, whose value starts at
 * "use-normal-stylesheet"; the static members give its name and default without an instance, and
 * the overrides give them for one.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for target-stylesheet
    /// </summary>
    class TargetStylesheetProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "target-stylesheet";
        }
        
        override public short getId()
        {
            return 161;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Repeats the getDefault literal by hand, so the initial value and the reported
            // default agree only while both lines are kept equal.
            this.setSpecified(rc, "use-normal-stylesheet");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "use-normal-stylesheet";
        }
        
        override public string getName()
        {
            return TargetStylesheetProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public TargetStylesheetProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
