/*
 * Defines leader-pattern as a StringProperty, supplying its name, a fixed id, and a "space"
 * starting value equal to its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for leader-pattern
    /// </summary>
    class LeaderPatternProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "leader-pattern";
        }
        
        override public short getId()
        {
            return 143;
        }
        
        /// <summary>
        /// Gives setSpecified the text "space", the same literal getDefault returns, so keep them
        /// matching when either changes.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "space");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "space";
        }
        
        /// <summary>
        /// Delegates to getPropertyName so the name is written in one place.
        /// </summary>
        override public string getName()
        {
            return LeaderPatternProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public LeaderPatternProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
