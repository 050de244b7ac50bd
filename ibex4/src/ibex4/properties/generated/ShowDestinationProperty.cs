/*
 * Defines the show-destination property as a StringProperty. It reports its name and the fixed id
 * 156, and its initialise step stores replace as the specified value, the same text that the
 * static getDefault returns.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for show-destination
    /// </summary>
    class ShowDestinationProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "show-destination";
        }
        
        override public short getId()
        {
            return 156;
        }
        
        /// <summary>
        /// The replace literal is duplicated in getDefault, and both copies have to change together
        /// to stay consistent.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "replace");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "replace";
        }
        
        override public string getName()
        {
            return ShowDestinationProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ShowDestinationProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
