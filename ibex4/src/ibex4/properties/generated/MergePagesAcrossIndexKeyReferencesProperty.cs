/*
 * Defines merge-pages-across-index-key-references as a StringProperty, with its name, a fixed id,
 * and a "merge" starting value equal to its default. It follows the same pattern as the
 * merge-ranges and merge-sequential-page-numbers properties.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for merge-pages-across-index-key-references
    /// </summary>
    class MergePagesAcrossIndexKeyReferencesProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "merge-pages-across-index-key-references";
        }
        
        override public short getId()
        {
            return 228;
        }
        
        /// <summary>
        /// Sets "merge" through setSpecified, the same text getDefault returns, so any change must
        /// be made in both places.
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
        /// Delegates to the static name so both accessors agree.
        /// </summary>
        override public string getName()
        {
            return MergePagesAcrossIndexKeyReferencesProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public MergePagesAcrossIndexKeyReferencesProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
