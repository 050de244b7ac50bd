/*
 * Defines leader-pattern-width on LengthPercentageInherit, giving its name, a fixed id, and a
 * keyword starting value equal to its default. Its constructor passes ePercentRefersTo.width to
 * the base along with the context.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for leader-pattern-width
    /// </summary>
    class LeaderPatternWidthProperty : ibex4.properties.bases.LengthPercentageInherit
    {
        public static string getPropertyName() 
        {
            return "leader-pattern-width";
        }
        
        override public short getId()
        {
            return 144;
        }
        
        /// <summary>
        /// Starts with the keyword "use-font-metrics" rather than a length, set through
        /// setSpecified. getDefault returns the same text, so change both together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "use-font-metrics");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "use-font-metrics";
        }
        
        /// <summary>
        /// Delegates to getPropertyName so both lookups agree.
        /// </summary>
        override public string getName()
        {
            return LeaderPatternWidthProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public LeaderPatternWidthProperty(RenderingContext rc): base(rc, ibex4.constants.ePercentRefersTo.width)
        {
            
        }
        
    }
}
