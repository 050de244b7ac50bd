/*
 * Describes the string property "text-transform", id 122, whose value starts as "none"; the static
 * getPropertyName and getDefault serve lookups when no instance is at hand.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for text-transform
    /// </summary>
    class TextTransformProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "text-transform";
        }
        
        override public short getId()
        {
            return 122;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Uses the same "none" as getDefault without calling it, so both must change together.
            this.setSpecified(rc, "none");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "none";
        }
        
        override public string getName()
        {
            return TextTransformProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public TextTransformProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
