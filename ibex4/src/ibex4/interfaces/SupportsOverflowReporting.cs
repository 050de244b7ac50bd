/*
 * Checks content for overflow and reports it, all in one call.
 */
namespace ibex4.interfaces {
    interface SupportsOverflowReporting {
        void checkOverflowAndReport();
    }
}
