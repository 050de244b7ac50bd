/*
 * Defines leader-alignment as a StringProperty, with its name, a fixed id, and a "none" starting
 * value matching its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for leader-alignment
    /// </summary>
    class LeaderAlignmentProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "leader-alignment";
        }
        
        /// <summary>
        /// Returns a fixed id that is unique among these property classes.
        /// </summary>
        override public short getId()
        {
            return 142;
        }
        
        /// <summary>
        /// Seeds "none" through setSpecified. It is the same literal getDefault returns, so edit
        /// both together.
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
        /// Returns the static name so instance and static lookups match.
        /// </summary>
        override public string getName()
        {
            return LeaderAlignmentProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public LeaderAlignmentProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
