/*
 * Shared helpers for tags whose inline can carry unicode-bidi; they wrap the inline's content in
 * Unicode bidi control characters. The start helper appends one embedding or override character
 * chosen from unicode-bidi and direction. The end helper appends the closing character. Each
 * character sits in a PCDATA_BidiControlCode whose parent is the inline and is sent to the current
 * text destination.
 */
using ibex4.renderer;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.bidi;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.constants;

namespace ibex4.xml.tags
{
	abstract internal class TagWithBidiFunctions : Tag
	{
		protected void insertBidiStartCharacters( RenderingContext rc, XMLContext context, FOInline node )
		{
			string unicode_bidi = node.get( Ids.UNICODE_BIDI ).getSpecifiedWithUnits();
			string direction = node.get( Ids.DIRECTION ).getSpecifiedWithUnits();
			// A unicode-bidi of normal adds nothing, and so does a direction other than ltr or
			// rtl, which leaves functional false.
			if ( "normal".Equals( unicode_bidi ) )
			{
				return;
			}
			PCDATA_BidiControlCode node_bidi = new PCDATA_BidiControlCode( rc );

			bool functional = false;

			BidiTypeResolver resolver = rc.getBidiTypeResolver();

			if ( "embed".Equals( unicode_bidi ) )
			{
				if ( "ltr".Equals( direction ) )
				{
					node_bidi.appendCharacter( '\u202A', resolver.getType( '\u202A' ) ); //Bidi.LRE
					functional = true;
				}
				else if ( "rtl".Equals( direction ) )
				{
					node_bidi.appendCharacter( '\u202B', resolver ); //Bidi.RLE
					functional = true;
				}
			}
			else if ( "bidi-override".Equals( unicode_bidi ) )
			{
				if ( "ltr".Equals( direction ) )
				{
					node_bidi.appendCharacter( '\u202D', resolver ); //Bidi.LRO
					functional = true;
				}
				else if ( "rtl".Equals( direction ) )
				{
					node_bidi.appendCharacter( '\u202E', resolver ); //Bidi.RLO
					functional = true;
				}
			}
			if ( functional )
			{
				node_bidi.setParent( node );
				Tag.appendInlineToCurrentTextDestination( context, node_bidi );
			}
		}

		protected void insertBidiEndCharacters( RenderingContext rc, XMLContext context, FOInline node )
		{
			string unicode_bidi = node.get( Ids.UNICODE_BIDI ).getSpecifiedWithUnits();
			// Only embed and bidi-override get a closing character, which ends the embedding or
			// override opened at the start.
			if ( "embed".Equals( unicode_bidi ) || "bidi-override".Equals( unicode_bidi ) )
			{
				node.get( Ids.DIRECTION ).getSpecifiedWithUnits();
				PCDATA_BidiControlCode node_bidi = new PCDATA_BidiControlCode( rc );
				node_bidi.appendCharacter( '\u202C', rc.getBidiTypeResolver() ); // BidiConstants.PDF
				node_bidi.setParent( node );
				Tag.appendInlineToCurrentTextDestination( context, node_bidi );
			}
		}
	}
}
