/*
 * Defines change-bar-offset as a LengthPercentageAutoInherit with id 317 and a default of "6pt".
 * Unlike the range properties, its constructor passes ePercentRefersTo.width to the base, which
 * names width as what percentages of this property refer to.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.constants;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for change-bar-offset
    /// </summary>
    class ChangeBarOffsetProperty : LengthPercentageAutoInherit
    {
        public static string getPropertyName() 
        {
            return "change-bar-offset";
        }
        
        override public short getId()
        {
            return 317;
        }
        
        /// <summary>
        /// Uses the same "6pt" as getDefault; keep both in step.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "6pt");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "6pt";
        }
        
        override public string getName()
        {
            return ChangeBarOffsetProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ChangeBarOffsetProperty(RenderingContext rc): base(rc, ePercentRefersTo.width)
        {
            
        }
        
    }
}
