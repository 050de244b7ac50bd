/*
 * The cue-before attribute, the counterpart of cue-after with id 10, is a string property starting
 * at "none".
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for cue-before
    /// </summary>
    class CueBeforeProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "cue-before";
        }
        
        override public short getId()
        {
            return 10;
        }
        
        /// <summary>
        /// Records "none" through setSpecified; getDefault must return the same literal so both
        /// views of the default match.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "none");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "none";
        }
        
        /// <summary>
        /// Reads the static name, so getName and getPropertyName cannot differ.
        /// </summary>
        override public string getName()
        {
            return CueBeforeProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public CueBeforeProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
