/*
 * Holds one character of laid-out text: its code point, glyph, font handle and size, and the
 * separate spacing adjustments whose sum with the glyph width is its advance. A letter can be
 * copied either by the copy constructor or by Clone, which differ in what they carry over.
 */
namespace ibex4.formattingobjects.inline {
internal class Letter:System.ICloneable {
public int code_point;
public int glyphIndex;
public int glyphwidth;
public int kerning;
public int letterspacing;
public int compression;
public int alignment;
public ibex4.constants.BidiType bidi_type;
public short font_handle;
public float font_size;
public float stretch=1f;
public bool notdef;
public bool suppressed;
public InlineLevelNode original_word;
public Letter(int inc_code_point,ibex4.constants.BidiType inc_bidi_type) {
code_point=inc_code_point;
bidi_type=inc_bidi_type;
}

/// <summary>
/// Copies every field except suppressed and original_word, which keep false and null; Clone copies
/// all of them.
/// </summary>
public Letter(Letter other) {
glyphIndex=other.glyphIndex;
code_point=other.code_point;
glyphwidth=other.glyphwidth;
kerning=other.kerning;
letterspacing=other.letterspacing;
compression=other.compression;
alignment=other.alignment;
bidi_type=other.bidi_type;
font_handle=other.font_handle;
font_size=other.font_size;
stretch=other.stretch;
notdef=other.notdef;
}

public object Clone() {
Letter copy=null;
copy=((Letter)MemberwiseClone());
return copy;
}

/// <summary>
/// A glyph width of 500 with kerning -20, letterspacing 10 and the rest 0 gives 490.
/// </summary>
public int getWidth() {
return(((glyphwidth+kerning)+letterspacing)+compression+alignment);
}

public int getTotalAdjustment() {
return(((kerning+letterspacing)+compression+alignment));
}

/// <summary>
/// Only codes 32 and 8203 count.
/// </summary>
public bool getIsWhiteSpace() {
return((((code_point==32)||(code_point==8203))));
}

/// <summary>
/// Any effect other than uppercase or lowercase leaves code_point unchanged.
/// </summary>
public void transform(ibex4.constants.eTextTransform effect) {
if(((ibex4.constants.eTextTransform.uppercase==effect)))
{
code_point=ibex4.utils.helpers.StringHelper.getUppercaseCharacter(code_point);
}
else if(((ibex4.constants.eTextTransform.lowercase==effect)))
{
code_point=ibex4.utils.helpers.StringHelper.getLowercaseCharacter(code_point);
}
}

public int getUnicodeSurrogatedCodePoint() {
return code_point;
}

/// <summary>
/// Checks eleven ranges in turn and returns true at the first match; the ranges run past 65535, up
/// to 178207, so code_point must hold a whole code point, not a UTF-16 unit.
/// </summary>
public bool get_is_korean() {
if(((((((code_point>=44032)&&(code_point<=55215)))))))
{
return true;
}
if(((((((code_point>=19968)&&(code_point<=40959)))))))
{
return true;
}
if(((((((code_point>=13312)&&(code_point<=19903)))))))
{
return true;
}
if(((((((code_point>=131072)&&(code_point<=173791)))))))
{
return true;
}
if(((((((code_point>=173824)&&(code_point<=177983)))))))
{
return true;
}
if(((((((code_point>=177984)&&(code_point<=178207)))))))
{
return true;
}
if(((((((code_point>=63744)&&(code_point<=64255)))))))
{
return true;
}
if(((((((code_point>=11904)&&(code_point<=12031)))))))
{
return true;
}
if(((((((code_point>=12288)&&(code_point<=12351)))))))
{
return true;
}
if(((((((code_point>=12736)&&(code_point<=12783)))))))
{
return true;
}
if(((((((code_point>=12272)&&(code_point<=12287)))))))
{
return true;
}
return false;
}}
}
