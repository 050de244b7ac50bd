/*
 * A path component whose execute passes the rendering context to TextState.wstarn and does not use
 * the path.
 */
namespace ibex4.pathcomponents {
    
    using ibex4.logical;
    using ibex4.renderer;
    using ibex4.destinations.pdf;
    
    internal class WStarN : PathComponent {
        public override void execute(RenderingContext rc, PointPath path, TextState ts) {
            ts.wstarn(rc);
        }
    }
}
