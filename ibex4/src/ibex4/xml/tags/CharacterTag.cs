/*
 * Turns a character element into an FOCharacter, appends it to the current text destination and
 * pushes it onto the context.
 */
using ibex4.renderer;
using ibex4.collections;
using ibex4.logging;
using ibex4.constants;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.formattingobjects;

namespace ibex4.xml.tags
{
	/// <summary>
	/// Summary description for CharacterTag.
	/// </summary>
	internal class CharacterTag : Tag
	{
		public override void start( RenderingContext rc, XMLContext context, GenericMap attrs )
		{
			FOCharacter fochild = new FOCharacter( rc );

			fochild.setProperties_ZOrder_Parent( attrs, context, true ); // Done!

			string character = fochild.get( Ids.CHARACTER ).getString( fochild );
			// A missing or empty character attribute only logs a warning; the node is still
			// appended and pushed.
			if ( character == null || character.Length == 0 )
			{
				Logger.getLogger().warning( "A character element at " + fochild.getXMLLocation() + " has no " + Ids.names[Ids.CHARACTER] + " attribute" );
			}
			else
			{
				// Only the first char is used, so a value such as ab appends just a.
				fochild.appendCharacter( character[ 0 ], rc.getBidiTypeResolver() );
			}

			Tag.appendInlineToCurrentTextDestination( context, fochild );

			context.push( fochild );
		}
	}
}
