/*
 * The positional form of a letter within a word, numbered from initial zero to isolated three.
 */
namespace ibex4.constants {
    enum letter_position { initial = 0, terminal = 1, medial = 2, isolated = 3 }
}
