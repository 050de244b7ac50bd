namespace ibex4.constants {
	/// <summary>
	/// undefined is zero. The other values are fixed explicitly, one per font file layout.
	/// </summary>
	enum type1_pdb_format { undefined = 0, pc = 1, raw = 2, mac = 3 }
}
