using System;
using ibex4.constants;

namespace ibex4.bidi
{
	/// <summary>
	/// The Unicode bidirectional algorithm (UAX #9) for one paragraph of bidi types: explicit
	/// embeddings and overrides (X1-X10), weak types (W1-W7), neutrals (N1-N2), implicit levels
	/// (I1-I2), then per line the whitespace rule (L1) and reordering (L2). Mirroring (L4) is done
	/// one character at a time by mirror.
	/// </summary>
	internal class BidiReferenceAlgorithm
	{
		/// <summary>
		/// The deepest valid embedding level; deeper embeddings are ignored, and their PDFs with
		/// them.
		/// </summary>
		private const int MAX_DEPTH = 61;

		private BidiType[] _initial_types;
		private BidiType[] _result_types;
		private int[] _result_levels;
		private int _paragraph_embedding_level;
		private int _text_length;

		/// <summary>
		/// types holds one bidi type per character; paragraph_embedding_level is 0 for a left to
		/// right paragraph and 1 for right to left.
		/// </summary>
		public BidiReferenceAlgorithm(BidiType[] types, int paragraph_embedding_level)
		{
			_initial_types = (BidiType[])types.Clone();
			_paragraph_embedding_level = paragraph_embedding_level;
		}

		public void runAlgorithm()
		{
			_text_length = _initial_types.Length;
			_result_types = (BidiType[])_initial_types.Clone();
			_result_levels = new int[_text_length];
			for (int i = 0; i < _text_length; i++)
			{
				_result_levels[i] = _paragraph_embedding_level;
			}

			determineExplicitEmbeddingLevels();

			// X9: the explicit codes and BN take no part in the rules below, so they are taken
			// out, and put back with the level of the character before them afterwards.
			_text_length = removeExplicitCodes();

			// X10: each run of one level is resolved on its own, with sor and eor from the
			// higher of its level and the level on each side.
			int start = 0;
			while (start < _text_length)
			{
				int level = _result_levels[start];
				int limit = start + 1;
				while (limit < _text_length && _result_levels[limit] == level)
				{
					limit++;
				}
				int prev_level = start == 0 ? _paragraph_embedding_level : _result_levels[start - 1];
				int succ_level = limit == _text_length ? _paragraph_embedding_level : _result_levels[limit];
				BidiType sor = typeForLevel(Math.Max(prev_level, level));
				BidiType eor = typeForLevel(Math.Max(succ_level, level));

				resolveWeakTypes(start, limit, sor, eor);
				resolveNeutralTypes(start, limit, sor, eor, level);
				resolveImplicitLevels(start, limit, level);
				start = limit;
			}

			reinsertExplicitCodes();
		}

		/// <summary>
		/// The resolved type of each character, in logical order.
		/// </summary>
		public BidiType[] getResultTypes()
		{
			return (BidiType[])_result_types.Clone();
		}

		/// <summary>
		/// The final levels, after rule L1, for lines ending at the given offsets; the last offset
		/// is the text length.
		/// </summary>
		public int[] getLevels(int[] linebreaks)
		{
			int[] result = (int[])_result_levels.Clone();

			// L1: segment and paragraph separators, and the whitespace before them, go back to the
			// paragraph level.
			for (int i = 0; i < result.Length; i++)
			{
				BidiType t = _initial_types[i];
				if (t == BidiType.B || t == BidiType.S)
				{
					result[i] = _paragraph_embedding_level;
					for (int j = i - 1; j >= 0 && isWhitespace(_initial_types[j]); j--)
					{
						result[j] = _paragraph_embedding_level;
					}
				}
			}

			// L1: so does the whitespace at the end of each line.
			int start = 0;
			foreach (int limit in linebreaks)
			{
				for (int j = limit - 1; j >= start && isWhitespace(_initial_types[j]); j--)
				{
					result[j] = _paragraph_embedding_level;
				}
				start = limit;
			}
			return result;
		}

		/// <summary>
		/// result[visual] is the logical index of the character shown at that visual position.
		/// Each line, ending at the given offsets, is reordered on its own (L2).
		/// </summary>
		public int[] getReordering(int[] linebreaks)
		{
			int[] levels = getLevels(linebreaks);
			int[] result = new int[levels.Length];
			int start = 0;
			foreach (int limit in linebreaks)
			{
				int[] line_levels = new int[limit - start];
				Array.Copy(levels, start, line_levels, 0, line_levels.Length);
				int[] line_order = computeReordering(line_levels);
				for (int j = 0; j < line_order.Length; j++)
				{
					result[start + j] = line_order[j] + start;
				}
				start = limit;
			}
			return result;
		}

		/// <summary>
		/// L4: a character resolved to right to left is replaced by its mirror image, if it has
		/// one, e.g. '(' becomes ')'.
		/// </summary>
		public char mirror(BidiType[] result_types, int index, char ch)
		{
			if (result_types[index] == BidiType.R)
			{
				char mirrored = BidiMirroring.get(ch);
				if (mirrored != '\u0000')
				{
					return mirrored;
				}
			}
			return ch;
		}

		// X1-X8: levels and overrides from the embedding and override codes.
		private void determineExplicitEmbeddingLevels()
		{
			int[] level_stack = new int[MAX_DEPTH + 1];
			BidiType[] override_stack = new BidiType[MAX_DEPTH + 1];
			int stack_count = 0;
			int overflow_count = 0;
			int current_level = _paragraph_embedding_level;
			BidiType current_override = BidiType.ON;

			for (int i = 0; i < _text_length; i++)
			{
				BidiType t = _result_types[i];
				switch (t)
				{
					case BidiType.RLE:
					case BidiType.LRE:
					case BidiType.RLO:
					case BidiType.LRO:
						bool is_rtl = (t == BidiType.RLE || t == BidiType.RLO);
						int new_level = is_rtl ? ((current_level + 1) | 1) : ((current_level + 2) & ~1);
						if (new_level <= MAX_DEPTH && overflow_count == 0)
						{
							level_stack[stack_count] = current_level;
							override_stack[stack_count] = current_override;
							stack_count++;
							current_level = new_level;
							if (t == BidiType.LRO)
							{
								current_override = BidiType.L;
							}
							else if (t == BidiType.RLO)
							{
								current_override = BidiType.R;
							}
							else
							{
								current_override = BidiType.ON;
							}
						}
						else
						{
							overflow_count++;
						}
						_result_levels[i] = current_level;
						break;

					case BidiType.PDF:
						if (overflow_count > 0)
						{
							overflow_count--;
						}
						else if (stack_count > 0)
						{
							stack_count--;
							current_level = level_stack[stack_count];
							current_override = override_stack[stack_count];
						}
						_result_levels[i] = current_level;
						break;

					case BidiType.B:
						// X8: a paragraph separator ends every embedding and override.
						stack_count = 0;
						overflow_count = 0;
						current_level = _paragraph_embedding_level;
						current_override = BidiType.ON;
						_result_levels[i] = _paragraph_embedding_level;
						break;

					default:
						_result_levels[i] = current_level;
						if (current_override != BidiType.ON)
						{
							_result_types[i] = current_override;
						}
						break;
				}
			}
		}

		// X9: moves the characters that stay to the front of the arrays; returns their count.
		private int removeExplicitCodes()
		{
			int count = 0;
			for (int i = 0; i < _initial_types.Length; i++)
			{
				if (!isRemovedByX9(_initial_types[i]))
				{
					_result_types[count] = _result_types[i];
					_result_levels[count] = _result_levels[i];
					count++;
				}
			}
			return count;
		}

		// Undoes removeExplicitCodes. A removed character keeps its own type and takes the level
		// of the character before it, or the paragraph level at the start.
		private void reinsertExplicitCodes()
		{
			int index = _text_length;
			for (int i = _initial_types.Length - 1; i >= 0; i--)
			{
				if (isRemovedByX9(_initial_types[i]))
				{
					_result_types[i] = _initial_types[i];
					_result_levels[i] = -1;
				}
				else
				{
					index--;
					_result_types[i] = _result_types[index];
					_result_levels[i] = _result_levels[index];
				}
			}
			for (int i = 0; i < _initial_types.Length; i++)
			{
				if (_result_levels[i] == -1)
				{
					_result_levels[i] = i == 0 ? _paragraph_embedding_level : _result_levels[i - 1];
				}
			}
			_text_length = _initial_types.Length;
		}

		// W1-W7 within one level run.
		private void resolveWeakTypes(int start, int limit, BidiType sor, BidiType eor)
		{
			// W1: a non-spacing mark takes the type of the character before it.
			BidiType preceding = sor;
			for (int i = start; i < limit; i++)
			{
				if (_result_types[i] == BidiType.NSM)
				{
					_result_types[i] = preceding;
				}
				else
				{
					preceding = _result_types[i];
				}
			}

			// W2: a European number after Arabic letters is an Arabic number.
			BidiType last_strong = sor;
			for (int i = start; i < limit; i++)
			{
				BidiType t = _result_types[i];
				if (t == BidiType.L || t == BidiType.R || t == BidiType.AL)
				{
					last_strong = t;
				}
				else if (t == BidiType.EN && last_strong == BidiType.AL)
				{
					_result_types[i] = BidiType.AN;
				}
			}

			// W3: Arabic letters are right to left.
			for (int i = start; i < limit; i++)
			{
				if (_result_types[i] == BidiType.AL)
				{
					_result_types[i] = BidiType.R;
				}
			}

			// W4: one separator between two numbers of the same kind joins them.
			for (int i = start + 1; i < limit - 1; i++)
			{
				BidiType t = _result_types[i];
				BidiType before = _result_types[i - 1];
				BidiType after = _result_types[i + 1];
				if (t == BidiType.ES && before == BidiType.EN && after == BidiType.EN)
				{
					_result_types[i] = BidiType.EN;
				}
				else if (t == BidiType.CS && before == BidiType.EN && after == BidiType.EN)
				{
					_result_types[i] = BidiType.EN;
				}
				else if (t == BidiType.CS && before == BidiType.AN && after == BidiType.AN)
				{
					_result_types[i] = BidiType.AN;
				}
			}

			// W5: terminators next to a European number are part of it.
			for (int i = start; i < limit; i++)
			{
				if (_result_types[i] == BidiType.ET)
				{
					int run_limit = i;
					while (run_limit < limit && _result_types[run_limit] == BidiType.ET)
					{
						run_limit++;
					}
					bool next_to_number = (i > start && _result_types[i - 1] == BidiType.EN)
						|| (run_limit < limit && _result_types[run_limit] == BidiType.EN);
					if (next_to_number)
					{
						for (int j = i; j < run_limit; j++)
						{
							_result_types[j] = BidiType.EN;
						}
					}
					i = run_limit;
				}
			}

			// W6: the separators and terminators left over are neutral.
			for (int i = start; i < limit; i++)
			{
				BidiType t = _result_types[i];
				if (t == BidiType.ES || t == BidiType.ET || t == BidiType.CS)
				{
					_result_types[i] = BidiType.ON;
				}
			}

			// W7: a European number in left to right text is left to right.
			last_strong = sor;
			for (int i = start; i < limit; i++)
			{
				BidiType t = _result_types[i];
				if (t == BidiType.L || t == BidiType.R)
				{
					last_strong = t;
				}
				else if (t == BidiType.EN && last_strong == BidiType.L)
				{
					_result_types[i] = BidiType.L;
				}
			}
		}

		// N1-N2 within one level run.
		private void resolveNeutralTypes(int start, int limit, BidiType sor, BidiType eor, int level)
		{
			for (int i = start; i < limit; i++)
			{
				if (!isNeutral(_result_types[i]))
				{
					continue;
				}
				int run_limit = i;
				while (run_limit < limit && isNeutral(_result_types[run_limit]))
				{
					run_limit++;
				}

				// N1: numbers count as right to left here.
				BidiType leading = i == start ? sor : strongDirection(_result_types[i - 1]);
				BidiType trailing = run_limit == limit ? eor : strongDirection(_result_types[run_limit]);

				// N1 when both sides agree, otherwise N2: the embedding direction.
				BidiType resolved = leading == trailing ? leading : typeForLevel(level);
				for (int j = i; j < run_limit; j++)
				{
					_result_types[j] = resolved;
				}
				i = run_limit;
			}
		}

		// I1-I2 within one level run.
		private void resolveImplicitLevels(int start, int limit, int level)
		{
			for (int i = start; i < limit; i++)
			{
				BidiType t = _result_types[i];
				if ((level & 1) == 0)
				{
					if (t == BidiType.R)
					{
						_result_levels[i] += 1;
					}
					else if (t == BidiType.AN || t == BidiType.EN)
					{
						_result_levels[i] += 2;
					}
				}
				else if (t == BidiType.L || t == BidiType.EN || t == BidiType.AN)
				{
					_result_levels[i] += 1;
				}
			}
		}

		// L2: from the highest level down to the lowest odd level, every run at that level or
		// higher is reversed.
		private static int[] computeReordering(int[] levels)
		{
			int[] result = new int[levels.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = i;
			}

			int highest = 0;
			int lowest_odd = MAX_DEPTH + 2;
			foreach (int level in levels)
			{
				highest = Math.Max(highest, level);
				if ((level & 1) != 0)
				{
					lowest_odd = Math.Min(lowest_odd, level);
				}
			}

			for (int level = highest; level >= lowest_odd; level--)
			{
				for (int i = 0; i < levels.Length; i++)
				{
					if (levels[i] >= level)
					{
						int limit = i + 1;
						while (limit < levels.Length && levels[limit] >= level)
						{
							limit++;
						}
						Array.Reverse(result, i, limit - i);
						i = limit;
					}
				}
			}
			return result;
		}

		private static BidiType typeForLevel(int level)
		{
			return (level & 1) == 0 ? BidiType.L : BidiType.R;
		}

		private static BidiType strongDirection(BidiType t)
		{
			return t == BidiType.L ? BidiType.L : BidiType.R;
		}

		private static bool isNeutral(BidiType t)
		{
			return t == BidiType.B || t == BidiType.S || t == BidiType.WS || t == BidiType.ON;
		}

		private static bool isRemovedByX9(BidiType t)
		{
			return t == BidiType.LRE || t == BidiType.RLE || t == BidiType.LRO || t == BidiType.RLO
				|| t == BidiType.PDF || t == BidiType.BN;
		}

		// Types that rule L1 treats as whitespace.
		private static bool isWhitespace(BidiType t)
		{
			return t == BidiType.WS || isRemovedByX9(t);
		}
	}
}
