/*
 * Units a value is measured in, plus SCALAR, STRING and COLOR kinds, all explicitly numbered.
 */
namespace ibex4.constants {
	enum eUnits { NONE = 0, MM = 1, CM = 2, PT = 3, IN = 4, MPS = 5, PC = 6, SCALAR = 7, PX = 8, EM = 9
                    , STRING = 10
                    , COLOR = 11
    }
}
