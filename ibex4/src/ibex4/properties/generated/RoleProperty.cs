/*
 * Defines the role property as a StringProperty. It reports its name and the fixed id 2. Its
 * initialise step stores none as the specified value, and the static getDefault returns the same
 * text.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for role
    /// </summary>
    class RoleProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "role";
        }
        
        override public short getId()
        {
            return 2;
        }
        
        /// <summary>
        /// The none literal here must stay identical to the one in getDefault.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "none");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "none";
        }
        
        override public string getName()
        {
            return RoleProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RoleProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
