/*
 * A trie node, stepped one character at a time, that may hold a string value.
 */
namespace ibex4.svg.css {
    interface ITrieNode {
        ITrieNode get(char key);
        string getValue();
        bool getHasValue();
        bool Contains(char key);
    }

}
