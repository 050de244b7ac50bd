namespace ibex4.constants {
	// key for unicode script codes
	enum elang { latin, greek, cyrillic, armenian, hebrew, arabic, syriac, thaana, nko
                , unified_canadian_aboriginal, cjk, tibetan};

}
