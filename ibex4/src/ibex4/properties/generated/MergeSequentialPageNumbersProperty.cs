/*
 * Defines merge-sequential-page-numbers as a StringProperty, with its name, a fixed id, and a
 * "merge" starting value identical to its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for merge-sequential-page-numbers
    /// </summary>
    class MergeSequentialPageNumbersProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "merge-sequential-page-numbers";
        }
        
        override public short getId()
        {
            return 229;
        }
        
        /// <summary>
        /// Passes "merge" to setSpecified. getDefault returns the same literal, so both must be
        /// changed together to stay equal.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "merge");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "merge";
        }
        
        /// <summary>
        /// Uses getPropertyName so instance and static name lookups agree.
        /// </summary>
        override public string getName()
        {
            return MergeSequentialPageNumbersProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public MergeSequentialPageNumbersProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
