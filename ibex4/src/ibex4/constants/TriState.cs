/*
 * A three-valued flag where zero, the default, means not yet evaluated, so new fields start
 * unevaluated.
 */
namespace ibex4.constants {
	enum TriState { not_yet_evaluated = 0, tru = 1, flse = 2 }
}
