/*
 * Defines subsample-sample-size on the NumberProp base with id 331. Its default is the string "1",
 * a number written as text, which both initialise and getDefault supply.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for subsample-sample-size
    /// </summary>
    class SubsampleSampleSizeProperty : ibex4.properties.bases.NumberProp
    {
        public static string getPropertyName() 
        {
            return "subsample-sample-size";
        }
        
        override public short getId()
        {
            return 331;
        }
        
        /// <summary>
        /// Passes "1" as a string, not as an integer; getDefault returns the same text.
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
            return SubsampleSampleSizeProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public SubsampleSampleSizeProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
