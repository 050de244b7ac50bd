/*
 * Defines merge-ranges-across-index-key-references as a StringProperty, giving its name, a fixed
 * id, and a "merge" starting value that matches its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for merge-ranges-across-index-key-references
    /// </summary>
    class MergeRangesAcrossIndexKeyReferencesProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "merge-ranges-across-index-key-references";
        }
        
        /// <summary>
        /// Returns a fixed id. The ids do not follow the order of the names: merge-pages is 228,
        /// merge-sequential-page-numbers is 229, and this property is 230.
        /// </summary>
        override public short getId()
        {
            return 230;
        }
        
        /// <summary>
        /// Seeds "merge" through setSpecified, mirroring getDefault.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "merge");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "merge";
        }
        
        override public string getName()
        {
            return MergeRangesAcrossIndexKeyReferencesProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public MergeRangesAcrossIndexKeyReferencesProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
