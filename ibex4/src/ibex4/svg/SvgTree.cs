/*
 * Builds an SVG node tree from streamed parser events and then styles it. addElement, characters
 * and endElement arrive in document order, and a stack of open nodes decides each new node's
 * parent. The first svg element becomes the root, while style elements are set aside rather than
 * attached to the tree. After parsing, setupStyleSheets turns the collected style text into CSS
 * sheets. applyStyles must run after that: it walks the tree and writes matching rule values onto
 * each node. The find methods search the finished tree depth-first from the root for a node with a
 * given id.
 */
using System;
using ibex4.svg;
using ibex4.svg.nodes ;
using ibex4.svg.css;
using ibex4.logging;
using ibex4.collections;
using ibex4.utils.helpers;
using ibex4.renderer;
using ibex4.xml;
using System.Text;
using ibex4.constants;
namespace ibex4.svg
{
	class SvgTree
	{
	
		/// <summary>
		/// Open elements, innermost on top; the top is the parent of the next element and the
		/// receiver of character data. addElement pushes and endElement pops.
		/// </summary>
		SVGNodeStack _node_stack = new SVGNodeStack();
		/// <summary>
		/// Style elements collected by addElement instead of being attached to a parent;
		/// setupStyleSheets reads their buffers later.
		/// </summary>
		GenericList _style_nodes = new GenericList();
		/// <summary>
		/// CssStyleSheet objects built by importStyles in document order, scanned by every applyCss
		/// call.
		/// </summary>
		GenericList _stylesheets = new GenericList();

		/// <summary>
		/// First SvgNode seen; while it is null, applyStyles does nothing and every find method
		/// returns null.
		/// </summary>
		SvgNode _root;

		public SvgNode getRoot()
		{
			return _root;
		}
		/// <summary>
		/// An element outside the SVG namespace, or one makeNode does not know, becomes a NullNode
		/// so it still takes a stack slot and its end tag pops it. Children of such an element
		/// attach to that NullNode.
		/// </summary>
		public void addElement(RenderingContext rc, SvgInfo info, String current_namespace_uri, String prefix, String local_name, GenericMap attribs, int line_number, int line_position)
		{
			Node node = null;
			if (Namespaces.SVG.Equals(current_namespace_uri)) {
				node = makeNode(info, local_name, attribs);
				if (node == null) {
					Logger.getLogger().info("encountered unsupported svg element " + local_name);
				}
			}
			if (node == null) {
				node = new NullNode();
			}
		
			// Only the first SvgNode becomes root; later nested svg elements are ordinary
			// children.
			if (node is SvgNode && _root == null) {
				SvgNode svg_node = (SvgNode)node;
				svg_node.setIsRoot(true);
				_root = svg_node;
			}
			// Style nodes get no parent, so recurseAdding never reaches them from the root.
			if (node is StyleNode) {
				_style_nodes.push_back(node);
			}
			else if (_node_stack.size() > 0) {
				Node last_node = _node_stack.peek();
				last_node.addChild(node);
			}
			// Pushed in every case, style nodes included, so each endElement pops the node its
			// start pushed.
			_node_stack.push(node);
	
		}
	
		/// <summary>
		/// An end with nothing open is ignored. finialise runs while the node is still on top,
		/// before the pop.
		/// </summary>
		public void endElement()
		{
			if (_node_stack.size() == 0) {
				return;
			}
			Node node = _node_stack.peek();
			node.finialise();
			_node_stack.pop();
		}
	
		/// <summary>
		/// True only for a one-character string that is newline, tab, carriage return, space or
		/// char 160. For example, "  " (two spaces) returns false.
		/// </summary>
		bool getIsWhitespace(String str) {
			if (str.Length != 1) {
				return false;
			}
			char c = str[0];
			if (c == '\n' || c == '\t' || c == '\r' || c == ' ' || c == (char)160) {
				return true;
			}
			return false;
			
		}
	
		/// <summary>
		/// Text goes only to a TextNode or TSpanNode on top of the stack; character data for any
		/// other open element is dropped here.
		/// </summary>
		public void characters(RenderingContext rc, String str, int line_number)
		{
			if (StringHelper.empty(str)) {
				return;
			}
			if (_node_stack.size() == 0) {
				return;
			}
			Node node = (Node)_node_stack.peek();
		
			if (node is TextNode) {
				
				addTextToTextNode(rc, str, (TextNode)node);
			
			}
			
			if (node is TSpanNode) {
				
				addTextToTSpanNode(rc, str, (TSpanNode)node);
			
			}
		}
	
		/// <summary>
		/// Control codes are stripped into cleaned, the rest is split into pieces, and each piece
		/// is appended. A lone space or tab becomes " ", a lone newline or carriage return is
		/// dropped, and char 160 is kept. Example: pieces "Hi", "\n", "there" append "Hi" then
		/// "there".
		/// </summary>
		public void addTextToTextNode(RenderingContext rc, String str, TextNode textnode)
		{
        	if (StringHelper.empty(str)) {
				return;
        	}
        	var text = str.ToCharArray();
			var cleaned = new char[text.Length];
			var text_nchars = ControlCodeUtils.removeControlCodes(text, text.Length, cleaned);
			if (text_nchars < 1) {
				return;
			}
			var buffer = new StringBuilder();
			var result_strings = new GenericList();
			ControlCodeUtils.splitIntoStrings(rc, buffer, cleaned, text_nchars, result_strings);
			if (GenericList.empty(result_strings)) {
				return;
			}
			foreach (string string2 in result_strings) {
				if (getIsWhitespace(string2)) {
					if (string2[0] == ' ' || string2[0] == '\t') {
						textnode.append(" ");
					}
					else {
						// Here the piece is a single \n, \r or char 160, so this condition keeps
						// only char 160.
						if (string2.Length != 1 || (string2[0] != '\r' && string2[0] != '\n')) {
							textnode.append(string2);
						}
					}
				}
				else {
					textnode.append(string2);
				}
			}
		}
		
		/// <summary>
		/// Returns one past the last non-whitespace piece, capped at the last index. Example:
		/// ["a","b"," "] stops at 1 and returns min(2, 2) = 2. With all pieces whitespace,
		/// last_index ends at -1 and 0 is returned.
		/// </summary>
		int findLastNonWhiteSpace(GenericList strings) {
			var last_index = strings.size() - 1;
			for (; last_index >= 0; last_index--) {
				var s = (string)strings.getAt(last_index);
				if (!getIsWhitespace(s)) {
					break;
				}
			}
			return Math.Min(strings.size() - 1, last_index + 1);
		}
		/// <summary>
		/// Index of the first non-whitespace piece, or the list size when every piece is
		/// whitespace.
		/// </summary>
		int findFirstNonWhiteSpace(GenericList strings) {
			int first_index = 0;
			for (; first_index < strings.size(); first_index++) {
				string s = (string)strings.getAt(first_index);
				if (!getIsWhitespace(s)) {
					break;
				}
			} //for
			return first_index;
		}
		
		/// <summary>
		/// Same cleaning as addTextToTextNode, but only a lone space or tab is normalised to " ";
		/// newline, carriage return and char 160 are appended unchanged.
		/// </summary>
		public void addTextToTSpanNode(RenderingContext rc, String str, TSpanNode node)
		{
			if (StringHelper.empty(str)) {
				return;
			}
		
			var text = str.ToCharArray();
			var cleaned = new char[text.Length];
			var text_nchars = ControlCodeUtils.removeControlCodes(text, text.Length, cleaned);
			if (text_nchars < 1) {
				return;
			}
			var buffer = new StringBuilder();
			var result_strings = new GenericList();
			ControlCodeUtils.splitIntoStrings(rc, buffer, cleaned, text_nchars, result_strings);
			if (GenericList.empty(result_strings)) {
				return;
			}
			
			for (int i = 0; i < result_strings.size(); i++) {
				string string2 = (string)result_strings.getAt(i);
				if (getIsWhitespace(string2)) {
					if (string2[0] == ' ' || string2[0] == '\t') {
						node.append(" ");
					}
					else {
						node.append(string2);
					}
				}
				else {
					node.append(string2);
				}
			}
		}
		
		/// <summary>
		/// Maps a case-sensitive local name such as "linearGradient" to a node class. An unlisted
		/// name returns null, which addElement logs and replaces with a NullNode; only created
		/// nodes receive the attributes.
		/// </summary>
		Node makeNode(SvgInfo info, String local_name, GenericMap attribs) {
			Node node = null;
			if ("svg".Equals(local_name)) {
				node = new SvgNode();
			}
			else if ("g".Equals(local_name)) {
				node = new GNode();
			}
			else if ("a".Equals(local_name)) {
				node = new ANode();
			}
			else if ("path".Equals(local_name)) {
				node = new PathNode();
			}
			else if ("switch".Equals(local_name)) {
				node = new SwitchNode();
			}
			else if ("image".Equals(local_name)) {
				node = new ImageNode();
			}
			else if ("polygon".Equals(local_name)) {
				node = new PolygonNode();
			}
			else if ("polyline".Equals(local_name)) {
				node = new PolylineNode();
			}
			else if ("mask".Equals(local_name)) {
				node = new MaskNode();
			}
			else if ("line".Equals(local_name)) {
				node = new LineNode();
			}
			else if ("circle".Equals(local_name)) {
				node = new CircleNode();
			}
			else if ("ellipse".Equals(local_name)) {
				node = new EllipseNode();
			}
			else if ("desc".Equals(local_name)) {
				node = new DescNode();
			}
			else if ("script".Equals(local_name)) {
				node = new ScriptNode();
			}
			else if ("pattern".Equals(local_name)) {
				node = new PatternNode();
			}
			else if ("text".Equals(local_name)) {
				node = new TextNode();
			}
			else if ("use".Equals(local_name)) {
				node = new UseNode();
			}
			else if ("tref".Equals(local_name)) {
				node = new TRefNode();
			}
			else if ("symbol".Equals(local_name)) {
				node = new SymbolNode();
			}
			else if ("defs".Equals(local_name)) {
				node = new DefsNode();
			}
			else if ("tspan".Equals(local_name)) {
				node = new TSpanNode();
			}
			else if ("linearGradient".Equals(local_name)) {
				node = new LinearGradientNode();
			}
			else if ("radialGradient".Equals(local_name)) {
				node = new RadialGradientNode();
			}
			else if ("stop".Equals(local_name)) {
				node = new StopNode();
			}
			else if ("rect".Equals(local_name)) {
				node = new RectNode();
			}
			else if ("clipPath".Equals(local_name)) {
				node = new ClipPathNode();
			}
			else if ("title".Equals(local_name)) {
				node = new TitleNode();
			}
			else if ("metadata".Equals(local_name)) {
				node = new MetadataNode();
			}
			else if ("style".Equals(local_name)) {
				node = new StyleNode();
			}
			else if ("marker".Equals(local_name)) {
				node = new MarkerNode();
			}
			else if ("font".Equals(local_name)) {
				node = new FontNode();
			}
			else if ("font-face".Equals(local_name)) {
				node = new FontFaceNode();
			}
			else if ("missing-glyph".Equals(local_name)) {
				node = new MissingGlyphNode();
			}
			else if ("glyph".Equals(local_name)) {
				node = new GlyphNode();
			}
			if (node != null) {
				node.setAttributesAndInfo(info, attribs);
			}
			return node;
		}
	
		/// <summary>
		/// Each non-empty style buffer becomes one stylesheet, in document order, so this must run
		/// after parsing and before applyStyles.
		/// </summary>
		public void setupStyleSheets()
		{
			if (GenericList.empty(_style_nodes)) {
				return;
			}
			foreach (StyleNode node in _style_nodes) {
				String content = node.getBuffer();
				if (content != null && content.Length > 0) {
					importStyles(content);
				}
			}
	
		}
	
	
		/// <summary>
		/// A parse failure is logged with the start of the content and swallowed, so one bad style
		/// block loses only its own sheet.
		/// </summary>
		void importStyles(String content)
		{
			try {
				CssParser html_style = new CssParser(null, content.ToString());
				CssStyleSheet sheet = html_style.getStyleSheet();
				_stylesheets.push_back(sheet);
			}
			catch (Exception e) {
				Logger.getLogger().info("Exception parsing CSS " + content.ToString().Substring(0, (int)Math.Min(100, content.Length - 1)) + "...");
				Logger.getLogger().info(e.Message);
			}
		}
	
		/// <summary>
		/// Pre-order depth-first listing, so every parent is listed before its children.
		/// </summary>
		void recurseAdding(GenericList all, Node node)
		{
			if (node == null) {
				return;
			}
			all.push_back(node);
			GenericList children = node.getChildren();
			if (GenericList.empty(children)) {
				return;
			}
			foreach(Node child in children) {
				recurseAdding(all, child);
			}
		}
	
		/// <summary>
		/// Each node's inline style attribute is expanded before the stylesheet rules are applied
		/// to it.
		/// </summary>
		public void applyStyles()
		{
			var all_nodes = new GenericList();
			recurseAdding(all_nodes, _root);
			if (all_nodes.empty()) {
				return;
			}
			foreach (Node node in all_nodes) {
				if (node is StyleNode) {
					continue;
				}
				node.expandStyleAttributeIfNotDone();
				applyCss(node);
			}
		}
	
		/// <summary>
		/// Collects one match per matching selector across all sheets, sorts the matches with
		/// CssMatchComparer, and applies their declarations in that order. An empty class attribute
		/// becomes null so it cannot equal a selector's class name.
		/// </summary>
		void applyCss(Node node)
		{
			String node_name = node.getTypeName();
			String node_class = node.getString("class");
			if (StringHelper.empty(node_class)) {
				node_class = null;
			}
			
			var matching = new GenericList();
			foreach(CssStyleSheet sheet in _stylesheets) {
				foreach(CssStatement statement in sheet.getStatements()) {
					applyCss(statement, node, node_name, node_class, matching);
				}
			}
		
			if (GenericList.empty(matching)) {
				return;
			}

			//order the matches..
			matching.Sort(new CssMatchComparer());
		
			//apply the matches
			foreach (CssMatch match in matching) {
				foreach(CssDeclaration decl in match.set.getDeclarations()) {
					String property = decl.getProperty();
					CssValueList value = decl.getValue();
					// Only the first value of each declaration is used, read as a CssString.
					if (value.getValues() != null && value.getValues().Count > 0) {
						CssString css_string = (CssString)value.getValues().getAt(0);
						String s = css_string.getValue();
						if (s != null) {
							node.setAttributeFromCss(property, s);
						}
					}
				}
			}
						
		}
	
		/// <summary>
		/// Statements other than rule sets are ignored. A rule set with two selectors that both
		/// match adds two matches.
		/// </summary>
		void applyCss(CssStatement statement, Node node, String node_type_name, String node_class_name, GenericList matching)
		{
			if (!(statement is CssRuleSet)) {
				return;
			}
			var rule_set = (CssRuleSet)statement;
			var returned_selectors = rule_set.getSelectors();
			foreach (CssSelector selector_entry in returned_selectors) {
				String selector_value = selector_entry.getValue();
				if (getNodeMatchesSelector(node, node_type_name, node_class_name, selector_value)) {
					var match = new CssMatch();
					match.selector = selector_value;
					match.set = rule_set;
					matching.push_back(match);
				}
			}
		}
	
		/// <summary>
		/// Depth-first: the first TextNode whose id equals specified wins. Non-matching nodes of
		/// any type still have their children searched.
		/// </summary>
		TextNode findTextNodeRecursing(Node ptr, String specified)
		{
			if (ptr == null) {
				return null;
			}
			if (ptr is TextNode) {
				String s = ptr.getString("id");
				if (s != null && (s.Equals(specified))) {
					return (TextNode)ptr;
				}
			}
			foreach (Node child in  ptr.getChildren()) {
				var text_node = findTextNodeRecursing(child, specified);
				if (text_node != null) {
					return text_node;
				}
			}
			return null;

		}
		
		public TextNode findTextNode(String id) {
			return findTextNodeRecursing(_root, id);
		}
		
		/// <summary>
		/// Same search as findTextNodeRecursing, accepting either a linear or a radial gradient.
		/// </summary>
		Node findGradientRecursing(Node ptr, String specified)
		{
			if (ptr == null) {
				return null;
			}
			if (ptr is LinearGradientNode) {
				String s = ptr.getString("id");
				if (s != null && (s.Equals(specified))) {
					return ptr;
				}
			}
			if (ptr is RadialGradientNode) {
				String s = ptr.getString("id");
				if (s != null && (s.Equals(specified))) {
					return ptr;
				}
			}
			foreach (Node child in ptr.getChildren()) {
				var gradient_node = findGradientRecursing(child, specified);
				if (gradient_node != null) {
					return gradient_node;
				}
			}
			return null;
        }
		public Node findGradient(String id) {
			return findGradientRecursing(_root, id);
		}
		
		ClipPathNode findClipPathRecursing(Node ptr, String specified)
		{
			if (ptr == null) {
				return null;
			}
			if (ptr is ClipPathNode) {
				String s = ptr.getString("id");
				if (s != null && (s.Equals(specified))) {
					return (ClipPathNode)ptr;
				}
			}
			foreach (Node child in ptr.getChildren()) {
				var node = findClipPathRecursing(child, specified);
				if (node != null) {
					return node;
				}
			}
			return null;
		}
		
		MarkerNode findMarkerRecursing(Node ptr, String specified)
		{
			if (ptr == null) {
				return null;
			}
			if (ptr is MarkerNode) {
				String s = ptr.getString("id");
				if (s != null && (s.Equals(specified))) {
					return (MarkerNode)ptr;
				}
			}
			foreach (Node child in ptr.getChildren()) {
				var node = findMarkerRecursing(child, specified);
				if (node != null) {
					return node;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Matches any node type whose id equals specified.
		/// </summary>
		Node findUsedNodeRecursing(Node ptr, String specified)
		{
			if (ptr == null) {
				return null;
			}
			var s = ptr.getString("id");
			if (s != null && (s.Equals(specified))) {
				return ptr;
			}
			foreach (Node child in ptr.getChildren()) {
				var node = findUsedNodeRecursing(child, specified);
				if (node != null) {
					return node;
				}
			}
			return null;
		}
		
	
		public ClipPathNode findClipPath(string id) {
			return findClipPathRecursing(_root, id);
		}
		public MarkerNode findMarker(string id) {
			return findMarkerRecursing(_root, id);
		}
		public Node findUsedNode(string id) {
			return findUsedNodeRecursing(_root, id);
		}
		/// <summary>
		/// Matches selector parts right to left: the last part must fit the node itself, and each
		/// earlier part is tried on successive ancestors, skipping ancestors that do not fit.
		/// Example: "g .a" on a rect with class "a" inside a g: part 1 matches the rect (acc 1),
		/// the walk moves to the g, part 0 matches (acc 2 = length), so the result is true. Running
		/// out of parents gives false.
		/// </summary>
		bool getNodeMatchesSelector(Node node, String node_type_name, String node_class_name, String selector_value){
			Node ptr = node;
			int index = 0;
			int acc = 0;
			SelectorPart[] parts = getPartsOfSelector(selector_value);
			if (parts == null || parts.Length == 0) {
				return false;
			}
			index = parts.Length - 1;
			while (index >= 0) {
				if (getNodeMatchesSet(ptr, node_type_name, node_class_name, parts[index])) {
					acc++;
					index--;
				}
				else {
					if (index == parts.Length - 1) {
						return false;
					}
				}
				
				Node parent = ptr.getParentNode();
				// Checked before the parent test so a full match on a node without a parent still
				// succeeds.
				if (parts.Length == acc) {
					return true;
				}
				if (parent == null) {
					return false;
				}
				ptr = ptr.getParentNode();
				node_class_name = ptr.getString("class");
				node_type_name = ptr.getTypeName();
			}
			return false;
			
		}
	
		/// <summary>
		/// Splits on spaces; each token is read as ".c", "t.c", "#i", "t#i" or a bare type "t". A
		/// dot is looked for before a hash. A null or empty selector gives an empty array, which
		/// getNodeMatchesSelector treats as no match.
		/// </summary>
		public static SelectorPart[] getPartsOfSelector(String selector_value)
		{
			var parts = new SelectorPart[0];
			if (selector_value == null || selector_value.Length == 0) {
				return parts;
			}
			String[] sets = StringHelper.Split(selector_value, ' ');
			if (sets == null || sets.Length == 0) {
				return new SelectorPart[0];
			}
			parts = new SelectorPart[sets.Length];
			for (int i = 0 ; i < parts.Length ; i++) {
				parts[i] = new SelectorPart();
			}
			for (int i = 0 ; i < sets.Length; i++) {
				String s = sets[i];
				if (s.IndexOf(".") > -1) {
					//its split into type and class_name..
					int idx = s.IndexOf(".");
					if (idx == 0) {
						parts[i].type_name = null;
						parts[i].class_name = StringHelper.removeLeading(s, ".");
					}
					else {
						parts[i].type_name = StringHelper.sub(s, 0, idx);
						parts[i].class_name = StringHelper.sub(s, idx + 1);
					}
					continue;
				}
				else if (s.IndexOf("#") > -1) {
					//its split into type and id..
					int idx = s.IndexOf("#");
					if (idx == 0) {
						parts[i].type_name = null;
						parts[i].id = StringHelper.removeLeading(s, "#");
					}
					else {
						parts[i].type_name = StringHelper.sub(s, 0, idx);
						parts[i].id = StringHelper.sub(s, idx + 1);
					}
					continue;
				}
				
				else {
					//its just the type..
					parts[i].type_name = s;
				}
			}
			return parts;
		}
		
		/// <summary>
		/// Every non-null field of the part must equal the node's value; a null field matches
		/// anything. Example: a part with type "rect" and no class or id matches every rect.
		/// </summary>
		bool getNodeMatchesSet(Node node, String node_type_name, String node_class_name, SelectorPart part)
		{
			if (part == null) {
				return false;
			}
			if (part.class_name != null) {
				if (!part.class_name.Equals(node_class_name)) {
					return false;
				}
			}
			if (part.type_name != null) {
				if (!part.type_name.Equals(node_type_name)) {
					return false;
				}
			}
			if (part.id != null) {
				if (!part.id.Equals(node.getString("id"))) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Only xml-stylesheet instructions are acted on, and that only logs a message.
		/// </summary>
		public void handleProcessingInstuction(String name, String value)
		{
			if ("xml-stylesheet".Equals(name)) {
				handleExternalStylesheetProcessingInstuction(value);
			}
		}
	
		public void handleExternalStylesheetProcessingInstuction(String value)
		{
			Logger.getLogger().info("external stylesheets are not currently supported in SVG images");
		}
	
	}
}
