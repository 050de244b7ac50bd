/*
 * A trie node that maps single characters to child nodes and holds an optional string value that
 * can be assigned only once. get returns null for an absent character instead of throwing.
 * setValue throws when a value is already present, which is how a duplicate path shows up.
 */
using ibex4.collections;
using ibex4.exceptions;
namespace ibex4.svg.css {
	internal  class TrieNode : ITrieNode
	{
		private GenericMap _children = null;
		private string value = null;

		public TrieNode(int capacity)
		{
			if(capacity < 1)
			{
				this._children = new GenericMap();
			}
			else
			{
				this._children = new GenericMap();
			}
		}

		public ITrieNode get(char key)
		{
			if(!_children.ContainsKey(key))
			{
				return null;
			}
			return (ITrieNode)_children[key];
		}

		public void set(char key, TrieNode node)
		{
			_children[key] = node;
		}

		public string getValue()
		{
			return this.value;
		}

		public void setValue(string newvalue)
		{
			if(this.value != null)
			{
				throw new IbexSvgException("Trie path collision: the value for TrieNode<" + newvalue.GetType().Name + "> has already been assigned.");
			}
			this.value = newvalue;
		}

		public bool getHasValue()
		{
			return (this.value != null);
		}

		public bool Contains(char key)
		{
			return _children.ContainsKey(key);
		}
	}
}
