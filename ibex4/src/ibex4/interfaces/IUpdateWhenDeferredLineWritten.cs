/*
 * Flags that dynamic content is present and refreshes it once a deferred line is written.
 */
using ibex4.renderer;

namespace ibex4.interfaces {
    interface IUpdateWhenDeferredLineWritten {
        void setHasDynamicContent(bool arg);
        void updateDynamicContent(RenderingContext rc);
    }
}
