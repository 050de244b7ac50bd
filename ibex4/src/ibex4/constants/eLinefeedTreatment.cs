/*
 * Linefeed handling modes numbered from one, so zero is no named member; default_value aliases
 * ignore.
 */
namespace ibex4.constants {
	enum eLinefeedTreatment { ignore = 1, preserve, treat_as_space, default_value = eLinefeedTreatment.ignore }
}
