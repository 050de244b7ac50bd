/*
 * Serializes a laid-out FOLine and its inline nodes into a CachingStream and rebuilds an
 * equivalent line from it. writeFOLine writes the transform, line fields, area fields, alignment,
 * a node count and then one record per node, each tagged with a type code; readFOLine reads the
 * same sequence in the same order, building a node for each code. Leaders and inline markers do
 * not write their property maps to the stream. Instead each map is appended to a shared
 * saved_property_maps list and only its index is written, so readFOLine must be given the list
 * that the writes filled. getCanBeCached rejects lines with external graphics, inline containers
 * or custom page-number insert values.
 */
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.collections;

using ibex4.constants;
using ibex4.renderer;
using ibex4.io;

namespace ibex4.destinations.pdf {
    internal class CacheHelper {
        /// <summary>
        /// Checks every item in the line and returns false at the first external graphic, inline
        /// container, or custom page-number citation of the insert-max or insert-current kind. An
        /// empty line returns true.
        /// </summary>
        public static bool getCanBeCached(FOLine line) {
            foreach (object o in line) {
                if (o is FOExternalGraphic) {
                    return false;
                } else if (o is FOInlineContainer) {
                    return false;
                } else if ((o is FOCustomPageNumberCitation_InsertMaxValue) || (o is FOCustomPageNumberCitation_InsertCurrentValue)) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Picks the node kinds whose REF_ID is stored as a string after the word fields. writeWord
        /// and readFOLine both call it, so both sides agree on whether that string is present in a
        /// node's record.
        /// </summary>
        private static bool getStoreRefId (ObjectWithAttributes word) {
            return (word is FOPageNumberCitation) || (word is FOScalingValueCitation) || (word is FOPageNumberCitationLast);
        }


        /// <summary>
        /// Reads twelve Int32 values and one Single in exactly the order writeAreaFields writes
        /// them. If either order changes without the other, this node and every later field in the
        /// stream is misread.
        /// </summary>
        public static void readAreaFields(IbexBinaryReader reader, ObjectWithAttributes item) {
            item.allocation_offset_top_edge  	        = reader.ReadInt32();
            item.allocation_offset_left_edge = reader.ReadInt32();
            item.allocation_block_progression_dimension = reader.ReadInt32();
            item.allocation_inline_progression_dimension = reader.ReadInt32();
            item.content_block_progression_dimension	= reader.ReadInt32();
            item.content_inline_progression_dimension = reader.ReadInt32();
            item.start_encroachment 	        = reader.ReadInt32();
            item.end_encroachment               = reader.ReadInt32();
            item.content_offset_top_edge		= reader.ReadInt32();
            item.content_offset_left_edge		= reader.ReadInt32();
            item.content_origin_offset_x		= reader.ReadInt32();
            item.content_origin_offset_y		= reader.ReadInt32();
            item.content_rotation_ccw_degrees	= reader.ReadSingle();
        }

        /// <summary>
        /// Mirror of readAreaFields: twelve Int32 values followed by the rotation as a Single.
        /// </summary>
        private static void writeAreaFields(IbexBinaryWriter writer, ObjectWithAttributes line) {
            writer.WriteInt32(line.allocation_offset_top_edge );            
            writer.WriteInt32(line.allocation_offset_left_edge);
            writer.WriteInt32(line.allocation_block_progression_dimension);            
            writer.WriteInt32(line.allocation_inline_progression_dimension);
            writer.WriteInt32(line.content_block_progression_dimension);            
            writer.WriteInt32(line.content_inline_progression_dimension);            
            writer.WriteInt32(line.start_encroachment);
            writer.WriteInt32(line.end_encroachment);
            writer.WriteInt32(line.content_offset_top_edge);
            writer.WriteInt32(line.content_offset_left_edge);
            writer.WriteInt32(line.content_origin_offset_x);
            writer.WriteInt32(line.content_origin_offset_y);
            writer.WriteSingle(line.content_rotation_ccw_degrees);							
        }        

        /// <summary>
        /// Writes text indent and then the block's last-line end indent; readLineFields restores
        /// them in the same order.
        /// </summary>
        private static void writeLineFields (IbexBinaryWriter writer, FOLine line) {
            writer.WriteInt32 (line.getTextIndent	                 ());
            writer.WriteInt32 (line.getBlockLastLineEndIndent      ());
        }

        private static void readLineFields(IbexBinaryReader reader, FOLine line) {
            line.setTextIndent						(reader.ReadInt32());                                                
            line.setBlockLastLineEndIndent			(reader.ReadInt32());
        }

        /// <summary>
        /// Writes the metrics, the font size narrowed to float and the hyperlink number cast to
        /// int. The hyperlink destination and background colour are optional: each is preceded by
        /// an Int32 flag, 0 when null with no string after it, or 1 followed by the string. For
        /// example, a word with a destination but no colour writes the flag 1, the destination
        /// string, then the flag 0.
        /// </summary>
        private static void writeWordFields (IbexBinaryWriter writer, WordBase word) {
            writer.WriteInt32 (word.ascender);
            writer.WriteInt32 (word.baseline_shift);
            writer.WriteInt32 (word.descender);
            writer.WriteInt32 (word.half_leading);
            writer.WriteInt32 (word.offset_to_bottom_of_text);
            writer.WriteSingle ((float) word.getFontSize ());
            writer.WriteInt32 ((int) word.getHyperlinkNumber());
            string hyperlinkDest = word.getHyperlinkInternalDestination();

            if (hyperlinkDest == null) {
                writer.WriteInt32(0);
            } else {
                writer.WriteInt32(1);
                writer.WriteString(word.getHyperlinkInternalDestination());
            }

            string colour = word.get(Ids.BACKGROUND_COLOR).getSpecifiedWithUnits();

            if (colour == null) {
                writer.WriteInt32(0);
            } else {
                writer.WriteInt32(1);
                writer.WriteString(colour);
            }
        }

        /// <summary>
        /// Any nonzero flag means a string follows. On a zero flag the setter is not called, so the
        /// freshly constructed word keeps whatever value it had at construction.
        /// </summary>
        private static void readWordFields(IbexBinaryReader reader, WordBase word) {
            word.ascender = reader.ReadInt32();
            word.baseline_shift = reader.ReadInt32();
            word.descender = reader.ReadInt32();
            word.half_leading = reader.ReadInt32();
            word.offset_to_bottom_of_text = reader.ReadInt32();
            word.setFontSize (reader.ReadSingle ());
            word.setHyperlinkNumber (reader.ReadInt32());
            int hasHyperlinkDest = reader.ReadInt32();
            if (hasHyperlinkDest != 0) {
                word.setHyperlinkInternalDestination(reader.ReadString());
            }
            
            int hasColour = reader.ReadInt32();

            if (hasColour != 0) {
                string colour = reader.ReadString();
                word.setProperty(Ids.BACKGROUND_COLOR, colour);
            }
        }



        /// <summary>
        /// Codes written as an Int32 at the start of each node record so readFOLine knows which
        /// node class to construct. The same numbers must be used when a cache is written and when
        /// it is read back; readFOLine treats any unknown code as a plain word.
        /// </summary>
        private const short TYPE_WORDBREAK                   = 1;
        private const short TYPE_WORD                        = 2;
        private const short TYPE_CITATION                    = 3;
        private const short TYPE_CITATION_LAST               = 4;
        private const short TYPE_SCALING_VALUE_CITATION      = 5;
        private const short TYPE_LEADER                      = 6;
        private const short TYPE_ALIGNMENT_SPACER            = 7;
        private const short TYPE_LINE_BREAK                  = 8;
        private const short TYPE_CUSTOM_PAGE_NUMBER_CITATION = 9;
        private const short TYPE_INLINE_START_MARKER         = 10;
        private const short TYPE_INLINE_END_MARKER           = 11;

        /// <summary>
        /// Stores TEXT_ALIGN and then TEXT_ALIGN_LAST as strings obtained through getString for
        /// this line. readAlignment sets them back as plain properties in that order.
        /// </summary>
        private static void writeAlignment (IbexBinaryWriter bw, FOLine line) {
            string align = line.get (Ids.TEXT_ALIGN).getString (line);
            bw.WriteString (align);            

            align = line.get (Ids.TEXT_ALIGN_LAST).getString (line);
            bw.WriteString (align);
        }

        private static void readAlignment (IbexBinaryReader r, FOLine line) {
            string align = r.ReadString ();
            line.setProperty (Ids.TEXT_ALIGN, align);

            align = r.ReadString ();
            line.setProperty (Ids.TEXT_ALIGN_LAST, align);
        }

        /// <summary>
        /// Record layout: transform, line fields, area fields, alignment, node count, then one
        /// writeWord record per node. Leader and marker property maps go into saved_property_maps,
        /// not the stream.
        /// </summary>
        public static void writeFOLine (CachingStream stream, FOLine line, Transform transform, GenericList saved_property_maps) {
            IbexBinaryWriter writer = new IbexBinaryWriter (stream);

            writer.writeTransform (transform);
                        
            writeLineFields (writer, line);
            writeAreaFields (writer, line);
            writeAlignment (writer, line);

            // The count is written even when it is zero, so the reader always finds it; node
            // records follow only when it is positive.
            int size = line.size ();
            writer.WriteInt32 (size);            
            if (size > 0) {
                foreach (InlineLevelNode word in line) {
                    writeWord (writer, word, saved_property_maps);
                }
            }
        }


        /// <summary>
        /// The code point and bidi type are read first because the Letter constructor takes them.
        /// The remaining fields are assigned in the order writeLetter emits them.
        /// </summary>
        private static Letter readLetter (IbexBinaryReader r) {
            int code_point = r.ReadInt32 ();
            BidiType type = (BidiType) r.ReadInt32 ();            
            Letter letter = new Letter (code_point, type);
            
            letter.alignment = r.ReadInt32 ();
            letter.compression = r.ReadInt32 ();
            letter.glyphIndex = r.ReadInt32 ();
            letter.glyphwidth = r.ReadInt32 ();
            letter.kerning = r.ReadInt32 ();
            letter.letterspacing = r.ReadInt32 ();
            letter.stretch = r.ReadSingle ();
            letter.font_size = r.ReadSingle ();
            return letter;
        }

        /// <summary>
        /// font_size is narrowed to float on write, so the value read back is a Single.
        /// </summary>
        private static void writeLetter (IbexBinaryWriter bw, Letter letter) {
            bw.WriteInt32 (letter.code_point);
            bw.WriteInt32 ((int) letter.bidi_type);
            bw.WriteInt32 (letter.alignment);
            bw.WriteInt32 (letter.compression);
            bw.WriteInt32 (letter.glyphIndex);
            bw.WriteInt32 (letter.glyphwidth);
            bw.WriteInt32 (letter.kerning);
            bw.WriteInt32 (letter.letterspacing);
            bw.WriteSingle (letter.stretch);
            bw.WriteSingle ((float) letter.font_size);
        }

        /// <summary>
        /// Each record holds the type code, area fields, word fields if the node is a WordBase, a
        /// REF_ID string for citation kinds, leader or marker extras, the font handle, the letter
        /// count and the letters. The first matching type test chooses the code, so the order of
        /// these tests decides the code for a node that matches more than one.
        /// </summary>
        private static void writeWord (IbexBinaryWriter writer, InlineLevelNode word, GenericList saved_property_maps) {

            if (word is PCDATA_WordBreak) {
                writer.WriteInt32 (TYPE_WORDBREAK);
            } else if (word is PCDATA_LineBreak) {
                writer.WriteInt32 (TYPE_LINE_BREAK);
            } else if (word is FOPageNumberCitation) {
                writer.WriteInt32 (TYPE_CITATION);
            } else if (word is FOCustomPageNumberCitation_InsertCurrentValue) {
                writer.WriteInt32 (TYPE_CUSTOM_PAGE_NUMBER_CITATION);
            } else if (word is InlineStartMarker) {
                writer.WriteInt32(TYPE_INLINE_START_MARKER);
            } else if (word is InlineEndMarker) {
                writer.WriteInt32(TYPE_INLINE_END_MARKER);
            } else if (word is FOPageNumberCitationLast) {
                writer.WriteInt32(TYPE_CITATION_LAST);
            } else if (word is FOScalingValueCitation) {
                writer.WriteInt32 (TYPE_SCALING_VALUE_CITATION);
            } else if (word is FOLeader) {
                writer.WriteInt32 (TYPE_LEADER);
            } else {
                writer.WriteInt32 (TYPE_WORD);
            }

            // Area must be read first, since during construction of leader; word offsets might be updated.
            writeAreaFields (writer, word);            

            if (word is WordBase) {
                writeWordFields (writer, (WordBase) word);   
            }

            // A missing or null REF_ID is written as an empty string, so the reader can always
            // read exactly one string for these kinds.
            if (getStoreRefId (word)) {
                    string refId= "";

                    if (word.getHasProperty (Ids.REF_ID)) {
                        refId = word.get (Ids.REF_ID).getSpecifiedWithUnits ();

                        if (refId == null) {
                            refId = "";
                        }
                    }

                    writer.WriteString (refId);
            }

            if (word is FOLeader) {
                writeLeaderFields (writer, (FOLeader) word, saved_property_maps);
            } else if (word is InlineStartMarker) {
                writeInlineMarkerFields (writer, (InlineMarker) word, saved_property_maps);
            } else if (word is InlineEndMarker) {
                writeInlineMarkerFields (writer, (InlineMarker) word, saved_property_maps);
            }

            // Written as Int32; readFOLine narrows it back to short when restoring the handle.
            writer.WriteInt32(word.getFontHandle());

            // The count comes from getLetterCount, but letters are written only for PCDATA nodes.
            int num_letters = word.getLetterCount();

            // Store the letters
            writer.WriteInt32(num_letters);
            
            if (num_letters > 0 && word is PCDATA) {
                PCDATA pcdata = (PCDATA) word;
                
                foreach (Letter letter in pcdata) {
                    writeLetter (writer, letter);
                }
            }
        }
	
	
        /// <summary>
        /// Reads fields in the same order writeFOLine wrote them. The caller's transform object is
        /// filled in by readTransform rather than returned. Nodes are built with a null page or
        /// parent, and leader and marker properties come from saved_property_maps by index.
        /// </summary>
        public static FOLine readFOLine(RenderingContext rc, CachingStream stream, GenericList saved_property_maps, Transform transform) {
            IbexBinaryReader reader = new IbexBinaryReader(stream);
            FOLine line = new FOLine(rc);

            reader.readTransform(transform);
            readLineFields(reader, line);            
            readAreaFields(reader, line);
            readAlignment (reader, line);
            

            int size = reader.ReadInt32();
			
            if (size > 0) {
                for (int i = 0; i < size; i++) {
                    InlineLevelNode node = null;
                    LogicalPage null_page = null;
                    // Unknown codes, including TYPE_WORD, produce a plain PCDATA node, so the
                    // fields that follow are read as a word record.
                    int type = reader.ReadInt32();

                    if (type == TYPE_WORD) {
                        node = new PCDATA(rc, 0, null_page);

                    } else if (type == TYPE_WORDBREAK)  {
                        node = new PCDATA_WordBreak(rc, 0, null_page);

                    } else if (type == TYPE_LINE_BREAK) {
                        node = new PCDATA_LineBreak(rc, 0, null_page);                                                

                    } else if (type == TYPE_CITATION) {
                        node = new FOPageNumberCitation(rc);
                    } else if (type == TYPE_CUSTOM_PAGE_NUMBER_CITATION) {
                        node = new FOCustomPageNumberCitation_InsertCurrentValue(rc);

                    } else if (type == TYPE_CITATION_LAST) {
                        node = new FOPageNumberCitationLast(rc);
                    } else if (type == TYPE_SCALING_VALUE_CITATION) {
                        node = new FOScalingValueCitation(rc);
                    } else if (type == TYPE_LEADER) {
                        node = new FOLeader(rc);
                    } else if (type == TYPE_INLINE_START_MARKER) {
                        node = new InlineStartMarker(rc, null);
                    } else if (type == TYPE_INLINE_END_MARKER) {
                        node = new InlineEndMarker(rc, null);
                    } else {
                        node = new PCDATA(rc, 0, null_page);

                    }                                        
                    
                    // Area fields come before word fields here too, matching the order in
                    // writeWord.
                    readAreaFields(reader, node);

                    if (node is WordBase) {
                        readWordFields(reader, (WordBase) node);
                    }

                    // The node was just built from its type code, so this check matches the one
                    // the writer applied to the original node.
                    if (getStoreRefId (node)) {
                        string refId = reader.ReadString();
                        node.setProperty (Ids.REF_ID, refId);
                    }

                    if (node is FOLeader) {
                        readLeaderFields(reader, (FOLeader)node, saved_property_maps);
                    } else if (node is InlineStartMarker) {
                        readInlineMarkerFields(reader, (InlineMarker)node, saved_property_maps);
                    } else if (node is InlineEndMarker) {
                        readInlineMarkerFields(reader, (InlineMarker)node, saved_property_maps);
                    }


                    // The node is added to the line before its font handle and letters are read;
                    // those are then set on the same object.
                    line.push_back (node);

                    int fontHandle = reader.ReadInt32();
                    node.setFontHandle((short) fontHandle);
                    
                    int letter_count = reader.ReadInt32();

                    // Letters are always read so the stream stays aligned with the next record.
                    // They are attached only when the node is PCDATA; for other kinds they are
                    // read and dropped.
                    for (int j = 0; j < letter_count; j++) {                        
                        Letter letter = readLetter(reader);                                                
                        
                        if (node is PCDATA) {
                            PCDATA pcdata = (PCDATA) node;
                            pcdata.push_back (letter);
                        }
                    }

                }
            }

            return line;
        }

        /// <summary>
        /// The stored index is the list size before the append, which is exactly the position the
        /// properties map takes. For example, with two maps already saved, 2 is written and the map
        /// lands at position 2. All writeFOLine calls for one cache must therefore share one list,
        /// and readFOLine must get that same list.
        /// </summary>
        private static void writeLeaderFields(IbexBinaryWriter bw, FOLeader leader, GenericList saved_property_maps) {
            
            leader.index = saved_property_maps.size();
            

            
            bw.WriteInt32(leader._amountOfDeferrementAdjustmentX);
            bw.WriteBool (leader._containingReferenceAreaStartEdgeIsSet);
            bw.WriteInt32 (leader.getCalculatedMaxWidth ());
            bw.WriteInt32(leader.leading_alignment_offset);


            bw.WriteInt32(leader.index);
            saved_property_maps.push_back (leader.getProperties());            
        }

        private static void readLeaderFields(IbexBinaryReader reader, FOLeader leader, GenericList saved_property_maps) {
            leader._amountOfDeferrementAdjustmentX = reader.ReadInt32();
            leader._containingReferenceAreaStartEdgeIsSet = reader.ReadBoolean();
            leader.setCalculatedMaxWidth(reader.ReadInt32 ());
            leader.leading_alignment_offset = reader.ReadInt32();

            leader.index = reader.ReadInt32();

            // An index at or beyond the list size leaves the leader's properties as constructed
            // instead of throwing.
            if (leader.index < saved_property_maps.size ()) {
                PropertyMap map = (PropertyMap)saved_property_maps.getAt(leader.index);
                leader.setProperties(map);
            }
        }

        /// <summary>
        /// Writes the parent inline id cast to int, then the properties map index using the same
        /// size-before-append scheme as writeLeaderFields.
        /// </summary>
        private static void writeInlineMarkerFields(IbexBinaryWriter bw, InlineMarker ism, GenericList saved_property_maps) {
            bw.WriteInt32((int)ism.getParentInlineId());

            ism.index = saved_property_maps.size();

            bw.WriteInt32(ism.index);

            saved_property_maps.push_back(ism.getProperties());
        }

        private static void readInlineMarkerFields(IbexBinaryReader reader, InlineMarker ism, GenericList saved_property_maps) {
            ism.setParentInlineId(reader.ReadInt32());
            ism.index = reader.ReadInt32();

            // Background traits are recalculated only when a saved map was found and set; with an
            // out-of-range index neither step runs.
            if (ism.index < saved_property_maps.size()) {
                PropertyMap map = (PropertyMap)saved_property_maps.getAt(ism.index);
                ism.setProperties(map);
                ism.calcBackgroundTraits();
            }
        }
    }
}
