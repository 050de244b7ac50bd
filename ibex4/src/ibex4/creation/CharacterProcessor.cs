/*
 * Turns a run of character data into inline nodes appended to the current text destination.
 * characters finds that destination in the XML context and returns early unless it accepts
 * character data. It then passes the characters through four stages: control-code removal,
 * whitespace treatment, linefeed treatment and whitespace collapse. Each stage writes into the
 * other of two equal-sized buffers and returns the new count. The surviving characters are split
 * into strings, and each string becomes a line break, word break, zero-width space, word joiner,
 * bidi control code or text node. Scanning the strings also sets the rendering context's
 * bidi-or-shaping flag once any of them needs it.
 */
using System;
using System.Text;

using ibex4.bidi;
using ibex4.constants;
using ibex4.renderer;
using ibex4.xml;
using ibex4.collections;
using ibex4.utils.helpers;

using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.creation { 
	using ibex4.interfaces;

	/// <summary> Takes strings of one or more code points and creates the FO tree of PCDATA objects
	/// in PDFPages.</summary>
	internal class CharacterProcessor {
		/// <summary>
		/// Evaluates to 0x20000.
		/// </summary>
		public static int MAX_CHAR_VALUE = 0x10000 << 1;

		#region surrogate handling

		/// <summary>
		/// Takes an int so that both a widened char and a code point can be tested; the high half
		/// of a pair lies in 0xD800–0xDBFF.
		/// </summary>
		public static bool getIsHighSurrogate(int ch) {
			return (ch >= 0xd800) && (ch <= 0xdbff);
		}

		public static bool getIsLowSurrogate(int ch) {
			return (ch >= 0xdc00) && (ch <= 0xdfff);
		}

		/// <summary>
		/// No range checks are made, so the caller must pass a real pair; for example 0xD83D,
		/// 0xDE00 gives (0x3D * 0x400) + 0x200 + 0x10000 = 0x1F600.
		/// </summary>
		public static int getSurrogateValue(char high_surrogate, char low_surrogate) {
			return (((high_surrogate - 0xd800) * 0x400) + (low_surrogate - 0xdc00)) + 0x10000;
		}

		#endregion

		/// <summary>
		/// Matches Hangul syllables and several CJK ideograph, radical, stroke and punctuation
		/// blocks, not only Korean, and looks at a single UTF-16 unit, so supplementary-plane
		/// ideographs stored as surrogates never match.
		/// </summary>
		static private bool get_is_korean(char code_point) {
			// Hangul syllables
			if (code_point >= 0xac00 && code_point <= 0xd7af) {
				return true;
			}

			// CJK Unified Ideographs
			if (code_point >= 0x4e00 && code_point <= 0x9fff) {
				return true;
			}
			// CJK Ideograph Extension A
			if (code_point >= 0x3400 && code_point <= 0x4dbF) {
				return true;
			}
			// CJK Compatibility Ideographs
			if (code_point >= 0xF900 && code_point <= 0xFAFF) {
				return true;
			}
			// CJK Radicals Supplement
			if (code_point >= 0x2E80 && code_point <= 0x2EFF) {
				return true;
			}
			// CJK symbols ad punctuation
			if (code_point >= 0x3000 && code_point <= 0x303f) {
				return true;
			}
			// CJK strokes
			if (code_point >= 0x31c0 && code_point <= 0x31ef) {
				return true;
			}
			// ideographic description characters
			if (code_point >= 0x2ff0 && code_point <= 0x2fff) {
				return true;
			}

			return false;
		}


		#region Logic for parsing code points into PCDATA text sub-objects

		/// <summary>
		/// Returns at the first unit the resolver flags; both halves of a surrogate pair are
		/// skipped, so only BMP characters are ever consulted.
		/// </summary>
		private static bool getNeedsBidiOrShaping(RenderingContext rc, string text) {
			BidiTypeResolver bidi_type_resolver = rc.getBidiTypeResolver();
			int code_point;
			for (int i = 0; i < text.Length; i++) {
				code_point = (int)text[i];
				if (getIsHighSurrogate(code_point)) {
					continue;
				}
				// The unit after a high surrogate is its low half, which on its own is not a
				// meaningful code point.
				if (i > 0 && getIsHighSurrogate(text[i - 1])) {
					continue;
				}
				if (bidi_type_resolver.getRequiresBidiOrShaping(code_point)) {
					return true;
				}
			}
			return false;
		}

		public static int characters(RenderingContext rc, XMLContext context, string str) {
			int num_items_processed = 0;

			if (StringHelper.empty(str)) {
				return num_items_processed;
			}

			StringBuilder output = new StringBuilder();
			GenericList output_list = new GenericList();

			AreaStack fos = context.getFOStack();

			// Uses the destination on top of the text-destination stack, falling back to a search
			// above it; with neither, nothing is added.
			ITextDestination text_destination = context.peekTextDestination();
			if (text_destination == null) {
				text_destination = context.getTextDestinationAbove(null);
			}
			if (text_destination == null) {
				return num_items_processed;
			}

			var sink = (FormattingObject)text_destination;
			if (! sink.getAllowsText()) {
				return num_items_processed;
			}

			if (sink is AnObjectWhichShouldBeEmpty) {
				return num_items_processed;
			}

			if (!(sink.getCanContainCharacterData())) {
				return num_items_processed;
			}
			if (! (sink is ITextDestination)) {
				return num_items_processed;
			}

			ITextDestination dest = (ITextDestination)sink;

			// ------------------------
			var characters_copy = str.ToCharArray();

			// From here each stage reads the count left by the previous one, and a count of zero
			// ends the call with nothing processed.
			var characters_without_control_codes = new char[characters_copy.Length];
			var num_ready = ControlCodeUtils.removeControlCodes(characters_copy,
										   characters_copy.Length,
			                                               characters_without_control_codes);
			if (num_ready == 0) {
				return num_items_processed;
			}
			num_ready = ControlCodeUtils.applyWhitespaceTreatment(characters_without_control_codes,
			                                                      num_ready,
			                                                      characters_copy,
			                                                      dest.getWhitespaceTreatment());
			if (num_ready == 0) {
				return num_items_processed;
			}
			num_ready = ControlCodeUtils.applyLinefeedTreatment(characters_copy,
											num_ready,
											characters_without_control_codes,
											dest.getLinefeedTreatment());
			if (num_ready == 0) {
				return num_items_processed;
			}
			// Kept for later, where a space that would follow an existing word break is dropped
			// under collapse.
			bool do_collapse = (dest.getWhitespaceCollapse() == eWhitespaceCollapse.collapse);
			num_ready = ControlCodeUtils.applyWhitespaceCollapse(characters_without_control_codes,
											 num_ready,
											 characters_copy,
											 do_collapse);
			if (num_ready == 0) {
				return num_items_processed;
			}

			// After the four stages the final characters are back in characters_copy, which is
			// what gets split.
			ControlCodeUtils.splitIntoStrings(rc, output, characters_copy, num_ready, output_list);

			context.peek();

			BidiTypeResolver bidi_type_resolver_for_language = rc.getBidiTypeResolver();

			// Convert "strings" into PCDATA objects
			foreach (string text in output_list) {
				// BIDI or shaping needed?

				if (!rc.Settings.DisableBIDI && ! rc.getBidiProcessingOrShapingRequired()) {
					if (getNeedsBidiOrShaping(rc, text)) {
						rc.setBidiProcessingOrShapingRequired(true);
					}
				}

				// True only when the destination's last child is a word break that is not a bidi
				// control code node.
				bool last_char_in_FO_is_a_breaking_space = false;
				if (do_collapse) {
					var last_fo_object = (BlockOrInlineLevelNode)dest.getLastChild();
					if (last_fo_object != null && last_fo_object is PCDATA_WordBreak) {
						if (!(last_fo_object is PCDATA_BidiControlCode)) {
							last_char_in_FO_is_a_breaking_space = true;
						}
					}
				}

				InlineLevelNode new_child = null;

				var bad_to_add_the_space = false;

				// ///////////////////////
				// It's a single character
				if (text.Length == 1 && text[0] != '\r') {
					if (text[0] == '\n') {
						new_child = new PCDATA_LineBreak(rc);
					} else if (text[0] == (char) 0x2028) {
						new_child = new PCDATA_LineBreak(rc);
					} else if (text[0] == (char) 0x2029) {
						new_child = new PCDATA_LineBreak(rc);
					} else if (text[0] == ' ') {
						// In collapse mode the space is dropped entirely, neither appended nor
						// counted.
						if (last_char_in_FO_is_a_breaking_space) {
							// is a breaking character and we're in "collapse" mode so simply mark we have found them
							bad_to_add_the_space = true;
						} else {
							var word_break = new PCDATA_WordBreak(rc);
							word_break.appendCharacter(' ', BidiType.WS);
							new_child = word_break;
						}
					} else if (text[0] == '\u200B') {
						var narrow_space_thing = new PCDATA_ZeroWidthSpace(rc);
						narrow_space_thing.appendCharacter('\u200B',
						                                   bidi_type_resolver_for_language.getType(0x200B));
						new_child = narrow_space_thing;
					} else if (text[0] == '\u2060') {
						var word_joiner = new PCDATA_WordJoiner(rc);
						word_joiner.appendCharacter('\u2060', bidi_type_resolver_for_language.getType(0x2060));
						new_child = word_joiner;
					} else if (text[0] >= 0x202a && text[0] <= 0x202e) {
						var bidi_ctl_code = new PCDATA_BidiControlCode(rc);
						bidi_ctl_code.appendCharacter(text[0],
						                              bidi_type_resolver_for_language.getType(text[0]));
						new_child = bidi_ctl_code;
					}
				}

				if (new_child == null && text.Length > 0 && !bad_to_add_the_space) {
					string accumulated_text = text;
					if (rc.Settings.EnableKoreanLineWrapping) {
						// Leading CJK characters are peeled off one at a time as separate text
						// nodes, stopping at the first non-CJK character.
						while (accumulated_text.Length > 0) {
							if (get_is_korean(accumulated_text[0])) {
								var inline_object = new PCDATA(rc);
								var first_character = accumulated_text.Substring(0, 1);
								inline_object.append(first_character, bidi_type_resolver_for_language);
								accumulated_text = accumulated_text.Substring(1);
								inline_object.setProperties_ZOrder_Parent(null, context, true);
								dest.push_back(inline_object);
								num_items_processed++;
								// A zero-width space is inserted only while more than one
								// character remains; for "가나다" this gives 가, ZWSP, 나, 다. These
								// spaces are not counted. The nodes made in this loop are pushed
								// straight away, without the inline edges added below.
								if (accumulated_text.Length > 1) {
									var inline_object_ZW_space = new PCDATA_ZeroWidthSpace(rc);
									inline_object_ZW_space.appendCharacter('\u200B',
									                                       bidi_type_resolver_for_language.getType(
									                                       	                                       	0x200B));
									inline_object_ZW_space.setProperties_ZOrder_Parent(null, context, true);
									dest.push_back(inline_object_ZW_space);
								}
							} else {
								break;
							}
						}
					}

					// Whatever is left, whether it is the whole string or the part after the CJK
					// prefix, becomes one text node.
					if (accumulated_text.Length > 0) {
						var inline_object = new PCDATA(rc);
						inline_object.append(accumulated_text, bidi_type_resolver_for_language);
						new_child = inline_object;
						num_items_processed++;
					}
				}
				if (new_child != null) {
					new_child.setProperties_ZOrder_Parent(null, context, true);
					// Each piece gets the start and end edges of every inline it is read inside,
					// outermost first; the placers keep the first on a line and the last.
					foreach (FOInline i in context.getPrevailingInlines().getImplStackCopy()) {
						new_child.addLeadingEdge(i, InlineStartMarker.create(rc, i.getContainingBlockLevelNode(), i));
						new_child.addTrailingEdge(i, InlineEndMarker.create(rc, i.getContainingBlockLevelNode(), i));
					}
					dest.push_back(new_child);
				}
			}

			// Counts only plain-text nodes; line breaks, word breaks, zero-width spaces, joiners
			// and bidi controls are appended but not counted.
			return num_items_processed;
		}

		#endregion
	}
}
