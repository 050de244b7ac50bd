namespace xslfo.properties.shorthand {
    using System;
    using torbera.logging;
    using xslfo.renderer;
    using xslfo.logical;

    /// <summary>
    /// <p>Properties expander for the shorthand xfol property 'white-space'</p>
    /// </summary>
    class WhiteSpaceProperty : UnimplementedShortHandProperty {
        /// <summary>
        /// Returns property name 'white-space'
        /// </summary>
        /// <returns>
        /// property name 'white-space'
        /// </returns>
        public override String getName() {
            // The expansion itself comes from UnimplementedShortHandProperty; this class only
            // supplies the name.
            return getPropertyName();
        }

        /// <summary>
        /// <p>Gets the property name 'white-space'</p>
        /// </summary>
        /// <returns>the  property name 'white-space'</returns>
        public static String getPropertyName() {
            return "white-space";
        }
    }
}
