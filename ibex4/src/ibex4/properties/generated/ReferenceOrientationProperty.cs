/*
 * Defines the reference-orientation property on IntegerInherit. It reports its name and the fixed
 * id 140. Its initialise step seeds the specified value with the text 0, leaving parsing to the
 * base, and the static getDefault returns the same string.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for reference-orientation
    /// </summary>
    class ReferenceOrientationProperty : ibex4.properties.bases.IntegerInherit
    {
        public static string getPropertyName() 
        {
            return "reference-orientation";
        }
        
        override public short getId()
        {
            return 140;
        }
        
        /// <summary>
        /// Supplies the integer in string form through setSpecified, mirroring getDefault, and both
        /// literals must change together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "0";
        }
        
        override public string getName()
        {
            return ReferenceOrientationProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ReferenceOrientationProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
