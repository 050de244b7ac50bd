/*
 * The extent attribute has id 175 and a starting value of "0pt"; any value handling beyond name,
 * id and default comes from the HandCodedExtentProperty base.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for extent
    /// </summary>
    class ExtentProperty : ibex4.properties.bases.HandCodedExtentProperty
    {
        public static string getPropertyName() 
        {
            return "extent";
        }
        
        override public short getId()
        {
            return 175;
        }
        
        /// <summary>
        /// The literal here and the one getDefault returns must match, or a new property and its
        /// reported default would disagree.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0pt");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "0pt";
        }
        
        override public string getName()
        {
            return ExtentProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ExtentProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
