using ibex4.collections;
using ibex4.logging;
using ibex4.renderer;
using ibex4.formattingobjects.inline;
using ibex4.constants;
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.utils.helpers;

namespace ibex4.xml.tags
{
   internal class InstreamForeignObjectTag:
      Tag
   {
      /// <summary>
      /// A static counter keeps the generated image names unique for the whole process. It is not
      /// synchronised.
      /// </summary>
      private static long _uniqueFileNameCounter = 0;

      /// <summary> Creates and returns a new string with the entire sub-document contained
      /// within an instream-foreign-object element. The entire document is
      /// reconstructed from the IntermediateFormat that exists at the time
      /// of this call.
      /// </summary>
      /// <param name="offset">-  the offset to the start element containing the name and
      /// definition of the instream-foreign-object element.
      /// </param>
      /// <returns>      the entire string with elements. The string begins 
      /// with a start-element canonically written and ends with the
      /// corresponding end-element. The given element is not 
      /// reconstructed accurately, some attributes may be ignored.
      /// </returns>
      private string readSVGIntoString( IntermediateFormat iform, long offset )
      {
         // Rebuilds the foreign XML as text from the intermediate format, starting at the given
         // offset.
         SVGIterator iform_event = new SVGIterator( iform, offset, iform.getTempFileFullPath() );
         System.Text.StringBuilder b = new System.Text.StringBuilder();
         // counter tracks nested svg elements so that only the closing tag of the outermost one
         // ends reading.
         int counter = 0; // keep track of how many svg tags we see.
         string name = null;
         string prefix = null;
         string chars = null;
         // while we're reading
         while ( iform_event.read() )
         {
            node_type ttype = iform_event.getType();
            switch ( ttype )
            {
               case node_type.start_element:
                  // The wrapper element itself is not copied, but its end tag is still appended
                  // when reached.
                  if ( !( "instream-foreign-object".Equals( iform_event.getName() ) ) )
                  {
                     name = iform_event.getName();
                     GenericMap attrs = iform_event.getAttributes();
                     b.Append( "<" );
                     prefix = iform_event.getPrefix();
                     if ( !StringHelper.empty( prefix ) )
                     {
                        b.Append( prefix ).Append( ":" );
                     }

                     b.Append( name );
                     if ( "svg".Equals( name ) )
                     {
                        counter = counter + 1;
                     }

                     if ( "svg".Equals( name ) && !StringHelper.empty( prefix ) )
                     {
                        string key = "xmlns:" + prefix;
                        // A prefixed svg root gets its xmlns declaration added when it is missing,
                        // so the extracted text stands on its own as XML.
                        if ( GenericMap.empty( attrs ) || !attrs.ContainsKey( key ) )
                        {
                           string uri = iform.getURIForNamespacePrefix( prefix );
                           if ( uri != null )
                           {
                              attrs.setString( key, uri );
                           }
                        }
                     }

                     if ( GenericMap.empty( attrs ) )
                     {
                        b.Append( ">" );
                     }
                     else
                     {
                        foreach ( System.Collections.DictionaryEntry e in attrs )
                        {
                           // Attribute values are escaped so they stay well-formed inside double quotes.
                           string attrValue = escapeAmpersands( (string)e.Value );
                           if ( attrValue != null )
                           {
                              attrValue = attrValue.Replace( "\"", "&quot;" );
                           }
                           b.Append( " " ).Append( (string)e.Key ).Append( "=" ).Append( "\"" ).Append( attrValue ).Append( "\"" );
                        }

                        b.Append( ">" );
                     }
                  }
                  break;

               case node_type.characters:
                  chars = iform_event.getCharacters();
                  // Character data was unescaped when it was read, so it must be escaped again to
                  // produce well-formed XML.
                  chars = escapeAmpersands( chars );
                  b.Append( chars );
                  break;

               case node_type.end_element:
                  string uri0 = iform_event.getNamespaceURI();
                  prefix = iform_event.getPrefix();
                  b.Append( "</" );
                  if ( !StringHelper.empty( prefix ) )
                  {
                     b.Append( prefix ).Append( ":" );
                  }

                  b.Append( iform_event.getName() ).Append( ">" );
                  if ( "svg".Equals( iform_event.getName() ) )
                  {
                     // svg end
                     if ( counter == 1 )
                     {
                        iform_event.setFinished( true );
                     }
                     else
                     {
                        counter = counter - 1;
                     }
                  }
                  break;
            }
         }

         return b.ToString();
      }

      public override void start( RenderingContext rc, XMLContext context, GenericMap attrs )
      {
         FOExternalGraphic graphic = new FOExternalGraphic( rc );

         // hook up parents and ancestors
         graphic.setProperties_ZOrder_Parent( attrs, context, true );

         ObjectWithAttributes container = context.getContainingBlock();
         if ( container == null )
         {
            Logger.getLogger().warning( "found an instream-foreign-object not inside a block" );
         }

         // -1 is used when the property is absent or cannot be read as an integer.
         int LINGERING_CACHED_COPY = -1;
         if ( graphic.getHasProperty( 268 ) )
         {
            try
            {
               LINGERING_CACHED_COPY = graphic.@get( (short)268 ).getInteger( graphic );
            }
            catch ( System.Exception ex )
            {
               // expected
            }
         }

         // need to save this for reconstruction - before finding image cache
         // just in case we haven't seen this image before and will have to 
         // read the xml in and parse it.
         IntermediateFormat iform = rc.getIntermediateFormat();
         // The offset must be taken before anything else advances the iterator, because the SVG is
         // re-read from this point.
         long offset = context.current_itr.getOffsetOfCurrentElement();

         // read in entire svg image and reconstruct complete string.
         string svg = readSVGIntoString( iform, offset );

         string uid = "inline-svg-" + ( _uniqueFileNameCounter++ );
         LogicalImage im = rc.getImage( graphic, uid, svg, LINGERING_CACHED_COPY );
         if ( im != null )
         {
            // set a bunch of stuff
            graphic.setImage( im );
            im.setLogicalName( uid );
            im.setFileName( uid );
            // When no image is produced, the graphic is never added to the text destination.
            appendInlineToCurrentTextDestination( context, graphic );
         }

         // Skips the child elements, because they were already consumed as SVG text.
         context.current_itr.skipRestOfCurrentElement();
      }

      public override void end( RenderingContext rc, XMLContext context )
      {
         // The pop happens only if the top of the context is the graphic, so an unbalanced stack
         // is left alone.
         if ( context.peek() is FOExternalGraphic )
         {
            context.pop();
         }
      }

      private string escapeAmpersands( string xml )
      {
         if ( StringHelper.empty( xml ) )
         {
            return xml;
         }
         System.Text.StringBuilder sb = new System.Text.StringBuilder();
         for ( int i = 0; i < xml.Length; i++ )
         {
            char c = xml[i];
            if ( c == '&' )
            {
               sb.Append( "&amp;" );
            }
            else if ( c == '<' )
            {
               sb.Append( "&lt;" );
            }
            else if ( c == '>' )
            {
               sb.Append( "&gt;" );
            }
            else
            {
               sb.Append( c );
            }
         }
         return sb.ToString();
      }
   }
}
