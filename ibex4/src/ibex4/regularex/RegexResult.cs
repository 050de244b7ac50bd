namespace ibex4.regularex
{
	/**
		An easy to use wrapper for detailed matching of 'groups' of strings matching and
		enclosed by regular expression sets.
	*/
	class RegexResult
	{
		/**
			A multidementional array of matches.  

			The first dimension refers to the index of each individual match which has occured
			in the input string.

			The second dimension refers to the groups of that match; group zero is always the
			total match.
			*/
		public string[][] matches;

		/// <summary>
		/// Starts with no matches, so every query works on a fresh instance.
		/// </summary>
		public RegexResult()
		{
			matches = new string[0][];
		}

		/**
			A convenience method to get group one of the first match with a default value if it isn't
			available.

			This is used mainly to avoid null pointer exceptions.
		*/
		public string getMatchZeroGroupOne(string default_value)
		{
			// Returns default_value when there is no first match or that match has no group 1.
			string value = this.value(0, 1);
			if (value == null)
			{
				value = default_value;
			}
			return value;
		}

		/**
			@return The number of matched results.
		*/
		public int matchCount()
		{
			// On a jagged array, GetLength(0) is the number of matches.
			return matches.GetLength(0);
		}

		/**
			The number of group results for a specfic match.

			@param match The match of interest.  Default 0.

			@return The number of group results for the specified match; zero if no match
			was specified, or if there are not match records within the matched object.
		*/
		public int groupCount(int match)
		{
			if (matches.GetLength(0) > match)
			{
				return matches[0].Length;
			}
			
			return 0;
		}

		/**
			@return True if there are no matches.
		*/
		public bool nomatch()
		{
			return matches.GetLength(0) == 0;
		}

		/**
			Get the value of a particular matched expressions group within a specific match.

			@param match The match remembered by the record class.

			@param group The group of that match; group zero refers to the total match;
			any other values will refer to the groups specified in the regular expressions.

		*/
		public string value(int match, int group)
		{
			// Indexes out of range return null rather than throwing; negative indexes are not
			// checked.
			if (matches.GetLength(0) > match)
			{
				if(matches[match].Length > group)
				{
					return matches[match][group];
				}
			}
			return null;
		}
	}
}
