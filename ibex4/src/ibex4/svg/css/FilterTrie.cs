using System;
using System.Collections;
using System.Collections.Generic;


using ibex4.collections;

namespace ibex4.svg.css {
	
	/// <summary>
	/// Pairs a start token with the end token that closes it; both must be non-empty.
	/// </summary>
	public class ReadFilter
	{
		public string StartToken;
		public string EndToken;

		public ReadFilter(string start, string end)
		{
			if(utils.helpers.StringHelper.empty(start))
			{
				throw new exceptions.IbexSvgException("ReadFilter::start is null");
			}
			if(utils.helpers.StringHelper.empty(end))
			{
				throw new exceptions.IbexSvgException("ReadFilter::end is null");
			}
			this.StartToken = start;
			this.EndToken = end;
		}
	}
	
	/// <summary>
	/// Root of a trie built from the start tokens, where the node at the end of each start token
	/// holds its matching end token.
	/// </summary>
	internal  class FilterTrie : TrieNode
	{
		private const int DefaultTrieWidth = -1;

		public FilterTrie(IEnumerable filters) : base(DefaultTrieWidth)
		{
			// Start tokens share prefixes through common nodes, so "ab" and "ac" branch below one
			// "a" node.
			foreach(ReadFilter filter in filters)
			{
				TrieNode currentPath = this;
				for(int i = 0; i < filter.StartToken.Length; i++)
				{
					char key = filter.StartToken[i];
					if(!currentPath.Contains(key))
					{
						currentPath.set(key,new TrieNode(DefaultTrieWidth));
					}
					currentPath = (TrieNode)currentPath.get(key);
				}
				// Two filters with the same start token make setValue throw, so duplicate start
				// tokens are rejected when the trie is built.
				currentPath.setValue(filter.EndToken);
			}
		}
	}
}
