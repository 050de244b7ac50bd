/*
 * Describes "top", id 4, on the LengthPercentageAutoInherit base, with an initial value of "auto";
 * its constructor passes ePercentRefersTo.height to the base, so percentages for this property
 * refer to height.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for top
    /// </summary>
    class TopProperty : ibex4.properties.bases.LengthPercentageAutoInherit
    {
        public static string getPropertyName() 
        {
            return "top";
        }
        
        override public short getId()
        {
            return 4;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // "auto" matches getDefault, but neither calls the other, so a new default must be
            // written in both places.
            this.setSpecified(rc, "auto");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "auto";
        }
        
        override public string getName()
        {
            return TopProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public TopProperty(RenderingContext rc): base(rc, ibex4.constants.ePercentRefersTo.height)
        {
            
        }
        
    }
}
