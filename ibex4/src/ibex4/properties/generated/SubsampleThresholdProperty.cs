/*
 * Defines subsample-threshold on the NumberProp base with id 330. Its default is the string
 * "32000", given by both initialise and the static getDefault.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for subsample-threshold
    /// </summary>
    class SubsampleThresholdProperty : ibex4.properties.bases.NumberProp
    {
        public static string getPropertyName() 
        {
            return "subsample-threshold";
        }
        
        override public short getId()
        {
            return 330;
        }
        
        /// <summary>
        /// Hands "32000" as text to setSpecified; keep it equal to what getDefault returns.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "32000");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "32000";
        }
        
        override public string getName()
        {
            return SubsampleThresholdProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public SubsampleThresholdProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
