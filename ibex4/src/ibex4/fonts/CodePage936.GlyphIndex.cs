namespace ibex4.fonts {
	using ibex4.collections;

public abstract partial class CodePage936 {
	
	public static int getGlyphIndex(int code_point) {
		if (_unicode_to_glyph_index.containsKeyInt(code_point)) {
			return _unicode_to_glyph_index.getInt(code_point);
		}
		// Code points absent from the map fall back to glyph index 0, the first glyph.
		return 0;
	}
	
	protected CodePage936() {
	}
	
}
	}
