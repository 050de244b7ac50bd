/*
 * Defines the retrieve-position property as a StringProperty. It reports its name and the fixed id
 * 164, and its initialise step stores first-starting-within-page as the specified value, the same
 * text that the static getDefault returns.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for retrieve-position
    /// </summary>
    class RetrievePositionProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "retrieve-position";
        }
        
        override public short getId()
        {
            return 164;
        }
        
        /// <summary>
        /// This long literal is duplicated in getDefault, and a typo in either copy would make the
        /// two disagree.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "first-starting-within-page");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "first-starting-within-page";
        }
        
        override public string getName()
        {
            return RetrievePositionProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RetrievePositionProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
