/*
 * Log levels; the ordinary ones rise from FINEST at zero to SEVERE at six, while NO_LEVEL and
 * ALWAYS are negative.
 */
namespace ibex4.logging {
	public enum Level { NO_LEVEL=-1, ALWAYS=-2, FINEST=0, FINER=1, FINE=2, CONFIG=3, INFO=4, WARNING=5, SEVERE=6}
}
