namespace ibex4.constants {
	/// <summary>
	/// builtin is built-in (i.e. Adobe)
	/// truetype embed
	/// type1 embed
	/// callback_type1 is aspose
	/// callback_truetype aka open type
	/// </summary>
	
    enum font_type { undefined, builtin, truetype, type1, callback_type1, callback_truetype }
}
