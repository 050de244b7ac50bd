using ibex4.renderer;

namespace ibex4.interfaces {
    /// <summary>
    /// This hook runs after layout but before the child blocks are positioned.
    /// </summary>
    interface IBeforePostioningChildBlocks {
		// this is fo:footnote and is a special case - we need to do after-layout positioning co it is selective 
		// about where it is drawn
		void beforePositioningChildBlocks(RenderingContext pc);
	}
}
