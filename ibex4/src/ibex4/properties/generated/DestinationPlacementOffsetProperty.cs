/*
 * Destination-placement-offset is a plain length property built on Length, with id 152 and a
 * starting value of "0pt".
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for destination-placement-offset
    /// </summary>
    class DestinationPlacementOffsetProperty : ibex4.properties.bases.Length
    {
        public static string getPropertyName() 
        {
            return "destination-placement-offset";
        }
        
        override public short getId()
        {
            return 152;
        }
        
        /// <summary>
        /// The zero is given with a unit, "0pt", as text; getDefault returns the identical string,
        /// and the two must stay equal.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0pt");
        }
        
        /// <summary>
        /// rc is unused, so the result never depends on the rendering context.
        /// </summary>
        public static string getDefault(RenderingContext rc)
        {
            return "0pt";
        }
        
        override public string getName()
        {
            return DestinationPlacementOffsetProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public DestinationPlacementOffsetProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
