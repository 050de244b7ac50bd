namespace ibex4.constants {
	// Used by render & postpone methods in donePositionArea.WriteAsPDF, to effect two-stage rendering.
	enum epass_type { normal, table_backgrounds_only, table_borders_only }
}
