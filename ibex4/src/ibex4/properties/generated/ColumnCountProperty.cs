/*
 * Column-count is built on NumberInherit with id 173 and starts from the string "1", which the
 * base type is left to interpret.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for column-count
    /// </summary>
    class ColumnCountProperty : ibex4.properties.bases.NumberInherit
    {
        public static string getPropertyName() 
        {
            return "column-count";
        }
        
        override public short getId()
        {
            return 173;
        }
        
        /// <summary>
        /// The value is handed over as text, not as the number 1, and getDefault returns the same
        /// text.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "1");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "1";
        }
        
        override public string getName()
        {
            return ColumnCountProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ColumnCountProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
