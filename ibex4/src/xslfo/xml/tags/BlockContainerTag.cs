namespace xslfo.xml.tags
{
    using xslfo.formattingobjects;
    using xslfo.logical;
    using xslfo.utils;
    using torbera.constants;
    using torbera.logging;

    /// <summary>
    /// <p>This is the SAX handler for starting and ending XSL-FO
    /// XML tags for block containers. A block container is not
    /// identical to a block. While a block may contain lines
    /// a block container may not. However a block container can
    /// be rotated 90 degrees, a block cannot. If a block container
    /// contains only lines it formats identically to a block, but
    /// such a block container should only be used when rotation is
    /// required.</p>
    /// </summary>
    internal class BlockContainerTag : AbstractBlockTag
    {
        /// <summary>
        /// Rotation is computed relative to the parent's orientation. A block container with no
        /// parent gets neither the rotation nor the check below.
        /// </summary>
        protected override void checkAttributesAndConfigure(FOBlock block)
        {
            ObjectWithAttributes parent = block.getParent();
            if (parent != null)
            {
                // This has to be called before block.traits_orientation is
                // used, because it changes traits_orientation
                try
                {
                    block.traits_orientation = block.calculateRotation(parent.traits_orientation);
                }
                catch (System.Exception x)
                {
                    System.Diagnostics.Debug.WriteLine(x.Message);
                    System.Diagnostics.Debug.WriteLine(x.Source);
                    System.Diagnostics.Debug.WriteLine(x.StackTrace);
                }

                if (parent.traits_orientation != block.traits_orientation)
                {
                    if (!block.hasProperty(101) && !block.hasProperty(108))
                    {
                        // This is logged as severe, but loading carries on with the block as it
                        // is.
                        Logger.getLogger().severe("a fo:block-container (" + block.getXMLLocation() +
                                                  ") should specify inline-progression-dimension if it is rotated. See spec 6.5.3");
                    } // end of if ()
                } // end of if ()
            } // end of if ()
        }
        protected override FOBlock makeBlock(XMLContext context)
        {
            return new FOBlockContainer(context.rc);
        }
    }
}
