/*
 * Describes the string property "speak", id 18, whose initial value is "normal"; getName forwards
 * to the static getPropertyName, so the instance name and the static name cannot drift apart.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for speak
    /// </summary>
    class SpeakProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "speak";
        }
        
        override public short getId()
        {
            return 18;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Hard-codes "normal" instead of calling getDefault, so this line and getDefault must
            // be changed together.
            this.setSpecified(rc, "normal");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "normal";
        }
        
        override public string getName()
        {
            return SpeakProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public SpeakProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
