using ibex4.exceptions;
using ibex4.parser2;
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.constants {
    /// <summary>
    /// none is zero and the default page mode. The other members each select one initial panel or
    /// full-screen display.
    /// </summary>
    enum ePageMode {
        // This is the default; show only main document, no outline or thumbnail panel
        none
        
        // show outline
        , outlines
        
        // show thumbnails
        , thumbs
        
        // go directly to full screen mode
        , fullscreen
    }
}
