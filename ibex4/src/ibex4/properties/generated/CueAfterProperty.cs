/*
 * The cue-after attribute, id 9, is a string property starting at the keyword "none".
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for cue-after
    /// </summary>
    class CueAfterProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "cue-after";
        }
        
        override public short getId()
        {
            return 9;
        }
        
        /// <summary>
        /// Keep this literal in step with getDefault; both currently give "none".
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "none");
        }
        
        /// <summary>
        /// Static and independent of rc, so callers can ask for the default before any instance
        /// exists.
        /// </summary>
        public static string getDefault(RenderingContext rc)
        {
            return "none";
        }
        
        override public string getName()
        {
            return CueAfterProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public CueAfterProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
