/*
 * Footer form of the shared header and footer body type; it only changes the name given in error
 * messages.
 */
namespace ibex4.formattingobjects
{
    using System;
    using ibex4.renderer;
    
    /// <summary>
    /// <para>fo:table-footer</para>
    /// </summary>
    internal class FOTableFooter : FOTableHeaderOrFooter, ICloneable
    {
        public FOTableFooter(RenderingContext rc) : 
                base(rc)
        {
        }

        public override string getDescriptionForErrorMessages()
        {
            return "table-footer";
        }
    }
}
