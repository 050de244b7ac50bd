/*
 * Column-gap is a length-or-percentage property with id 174 that starts at "12.0pt"; its
 * constructor passes ePercentRefersTo.width to the LengthPercentageInherit base.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for column-gap
    /// </summary>
    class ColumnGapProperty : ibex4.properties.bases.LengthPercentageInherit
    {
        public static string getPropertyName() 
        {
            return "column-gap";
        }
        
        override public short getId()
        {
            return 174;
        }
        
        /// <summary>
        /// Passes "12.0pt" as text, the same string getDefault returns, so the two must stay equal
        /// when the default changes.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "12.0pt");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "12.0pt";
        }
        
        override public string getName()
        {
            return ColumnGapProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ColumnGapProperty(RenderingContext rc): base(rc, ibex4.constants.ePercentRefersTo.width)
        {
            
        }
        
    }
}
