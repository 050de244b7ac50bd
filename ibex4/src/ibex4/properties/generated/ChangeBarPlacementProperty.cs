/*
 * Declares change-bar-placement as a StringProperty with id 318 and a starting value of "start".
 * The static members give the name and default without an instance, and the overrides give them
 * per instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for change-bar-placement
    /// </summary>
    class ChangeBarPlacementProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "change-bar-placement";
        }
        
        override public short getId()
        {
            return 318;
        }
        
        /// <summary>
        /// Passes "start", which is the same text getDefault returns; change both together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "start");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "start";
        }
        
        override public string getName()
        {
            return ChangeBarPlacementProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ChangeBarPlacementProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
