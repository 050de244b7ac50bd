using System;
using ibex4.logging;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.formattingobjects.tables;
using ibex4.properties;
using ibex4.properties.compound;
using ibex4.regions;
using ibex4.regularex;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.xml;
using ibex4.utils.creators;
using ibex4.interfaces;

namespace ibex4.logical
{
	///<summary> Tying together an attribute map and a parent (actually
	///just extending Attributes */</summary>
	internal class ObjectWithAttributes : ICloneable
	{
		private ObjectWithAttributes _cloneOf = null;

		static long _sequenceMaster = 0;
		private long _sequence;
		private GenericMap _markers;
		private int _change_bar_generation = -1;
		private ePart _part = ePart.all;

		// If a region or block is retained when it is split, its border will
		// be printed, otherwise it won't be.  See eg. 7.7.33
		private short _retainAfterBorderWhenSplit = 0;
		private short _retainBeforeBorderWhenSplit = 0;

		protected bool _bordersCollapsedToCells = false;
		// Set once a collapsed-border resolver has written this cell's borders.
		private bool _bordersResolved = false;
		protected static short[] _inheritedOrShouldBeInheritedProperties;

		/* protected because the derived object which contains the lines etc.
		 doesn't want to use border priority but we do.  The derived object
		 calls our methods by prepending _booksAndBorders.*/
		protected Borders _borders = null;

		static GenericMap _shortHandAndCompoundPropertyList;
		static GenericMap _shortHandPropertyList;

		protected int _location_line, _location_pos;

		///<summary>should be removed in future, replacement class
		///is Traits</summary>
		public Traits traits;

		public eReferenceOrientation traits_orientation;
		public bool traits_rtl;


		private ePart _pushedSplitStatus;

		public bool indentcache_startCached;

		public int indentcache_start;

		public bool indentcache_endCached;

		public int indentcache_end;


		public bool _cached_before_indent_is_set;

		public int _cached_before_indent;

		public bool _cached_after_indent_is_set;

		public int _cached_after_indent;

		public bool textarea_controllingBaselineIsX;

		///<summary> fields for this available for recreate
		///</summary>
		public int allocation_inline_progression_dimension;

		public bool _justified;
		public int area_estimate;
		public int allocation_block_progression_dimension = 0;
		public bool bpd_locked = false;
		public ibex4.color.FOColour background_color;

		///<summary>The same value as allocation_block_progression_dimension, under the name the
		///graphic segments use.</summary>
		public int block_p_d
		{
			get { return allocation_block_progression_dimension; }
			set { allocation_block_progression_dimension = value; }
		}
		public int z_index = 0;
		public int x = 0;
		public int y = 0;
		public int area_baseline = 0;
		public int start_encroachment = 0;
		public int area_resolvedSpaceBefore = 0;
		public int area_resolvedSpaceAfter = 0;
		public int content_x = 0;
		public int content_y = 0;
		public int content_inline_progression_dimension = 0;
		public int content_block_progression_dimension = 0;

		///<summary>The same value as content_block_progression_dimension, under the shorter name
		///the positioners use.</summary>
		public int content_block_p_d
		{
			get { return content_block_progression_dimension; }
			set { content_block_progression_dimension = value; }
		}

		///<summary>The same value as allocation_inline_progression_dimension, under the name the
		///graphic segments use.</summary>
		public int inline_progression_dimension
		{
			get { return allocation_inline_progression_dimension; }
			set { allocation_inline_progression_dimension = value; }
		}

		///<summary>Position of the allocation rectangle inside the parent's content rectangle,
		///and of the content rectangle inside the allocation rectangle. The before and start names
		///are the top and left ones (see ValueCache2).</summary>
		public int allocation_offset_left_edge = 0;
		public int allocation_offset_top_edge = 0;
		public int content_offset_left_edge = 0;
		public int content_offset_top_edge = 0;

		public int allocation_offset_start_edge
		{
			get { return allocation_offset_left_edge; }
			set { allocation_offset_left_edge = value; }
		}

		public int allocation_offset_before_edge
		{
			get { return allocation_offset_top_edge; }
			set { allocation_offset_top_edge = value; }
		}

		public int content_offset_start_edge
		{
			get { return content_offset_left_edge; }
			set { content_offset_left_edge = value; }
		}

		public int content_offset_before_edge
		{
			get { return content_offset_top_edge; }
			set { content_offset_top_edge = value; }
		}

		///<summary>Where the content coordinates start and how far they are turned, relative to
		///the object named by transform_basis.</summary>
		public int content_origin_offset_x = 0;
		public int content_origin_offset_y = 0;
		public float content_rotation_ccw_degrees = 0;
		public transformation_basis transform_basis = transformation_basis.parent_object;
		///<summary>The orientation worked out by calcTraits, which already adds the parent's.</summary>
		public eReferenceOrientation traits_cumulative_orientation
		{
			get { return traits_orientation; }
			set { traits_orientation = value; }
		}

		///<summary>Height used so far by the children placed inside this object.</summary>
		public int cumulative_block_progression_dimension = 0;
		///<summary>Width taken from the end side, for example by side floats.</summary>
		public int end_encroachment = 0;
		///<summary>Resolved space before and after this object.</summary>
		public int space_before = 0;
		public int space_after = 0;
		public int offset_to_bottom_of_text = 0;
		///<summary>Side floats anchored inside this reference area.</summary>
		public GenericList _floats_contained_in_this_ref_area = null;

		///<summary>Padding by side, from the padding traits: top is before, bottom is after,
		///left and right are start and end, swapped for right-to-left writing.</summary>
		public int padding_top
		{
			get { return traits.padding_before; }
			set { traits.padding_before = value; }
		}

		public int padding_bottom
		{
			get { return traits.padding_after; }
			set { traits.padding_after = value; }
		}

		public int padding_left
		{
			get { return traits_rtl ? traits.padding_end : traits.padding_start; }
			set { if (traits_rtl) traits.padding_end = value; else traits.padding_start = value; }
		}

		public int padding_right
		{
			get { return traits_rtl ? traits.padding_start : traits.padding_end; }
			set { if (traits_rtl) traits.padding_start = value; else traits.padding_end = value; }
		}



		///<summary>numbered from 0 to max int, matching indices
		///in Ids array</summary>
		private PropertyMap _properties;

		// back to parent objects - meaning FOs
		private ObjectWithAttributes _parent;

		private static long _objectCounter = 1;
		private long _objectNumber;
		protected ibex4.renderer.RenderingContext _rc = null;

		public static long _debugonly_getcounter = 0;

		private bool _traitsAreValid;

		///<summary> properties not written at all, object only </summary>
		public ObjectWithAttributes(ibex4.renderer.RenderingContext rc)
		{
			// Sequence numbers identify the original block. Clones and objects passed to
			// setOriginalBlock share it, while object numbers are unique per instance.
			_sequence = _sequenceMaster++;
			traits = new Traits();
			_properties  = new PropertyMap();
			_rc = rc;
			if (rc != null)
			{
				_change_bar_generation = rc.getChangeBarPrevailingSetNumber();
			}
			this.getNewId();
            
			this.initialiseBorderSet();
			if (_sequenceMaster > long.MaxValue)
			{
				_sequenceMaster = 0L;
			}
		}
        
		private void getNewId()
		{
			// Object numbers wrap back to 0 once they pass int range.
			_objectNumber = _objectCounter++;
			if (this._objectNumber > int.MaxValue)
			{
				_objectCounter = 0L;
			}
		}

		public void setOrientation(eReferenceOrientation value)
		{
			this.traits_orientation = value;
		}

		public RenderingContext getRC()
		{
			return _rc;
		}

		///<summary> get ancestor </summary>
		public ObjectWithAttributes getParent()
		{
			return _parent;
		}

        
        
		///<summary>Get the object containing this object.</summary>
		///<returns>this containing object, or null if at page level.</returns>
		public ObjectWithAttributes getParentBlock()
		{
			// The search starts at the parent, so an FOBlock never returns itself. The
			// getContaining* methods below start at this object.
			for (ObjectWithAttributes o = this._parent; o != null; o = o._parent)
			{
				if (o is FOBlock)
				{
					return o;
				}
			}
			return null;
		}

		public FOLine getContainingLine()
		{
			for (ObjectWithAttributes o = this._parent; o != null; o = o._parent)
			{
				if (o is FOLine)
				{
					return ((FOLine) o);
				}
			}
			return null;
		}

		public FOTableCell getParentCell()
		{
			for (ObjectWithAttributes o = this._parent; o != null; o = o._parent)
			{
				if (o is FOTableCell)
				{
					return ((FOTableCell) o);
				}
			}
			return null;
		}

		public FOTable getParentTable()
		{
			for (ObjectWithAttributes o = this._parent; o != null; o = o._parent)
			{
				if (o is FOTable)
				{
					return ((FOTable) o);
				}
			}
			return null;
		}

		///<summary>Get the region containing this object.</summary>
		///<returns>this containing object, or null if at page level.</returns>
		public ObjectWithAttributes getParentRegion()
		{
			for (ObjectWithAttributes o = this._parent; o != null; o = o._parent)
			{
				if (o is FORegion)
				{
					return o;
				}
			}
			return null;
		}

		public virtual ObjectWithAttributes setParent(ObjectWithAttributes o)
		{
			_parent = o;
			return this;
		}

		public ObjectWithAttributes clearParent()
		{
			_parent = null;
			return this;
		}

		public virtual void dumpAttributes()
		{
			foreach (Property p in _properties.Values)
			{
				if (p != null)
				{
					Logger.getLogger().info(p.getName() + "=" + p.getSpecifiedWithUnits());
				}
			}
		}

		public void dumpParents()
		{
			for (ObjectWithAttributes o = this; o != null; o = o.getParent())
			{
				o.dumpAttributes();
			}
		}
		

		///<summary>set from a string value</summary>
		public void setAttribute(short id, string value)
		{
			Property p = _properties[id];
			if (p == null)
			{
				p = _rc.getFactory().makeNew(id);
				this.addProperty(id, p);
			}
			if (p != null)
			{
				p.setSpecified(_rc, value);
			}
		}

		///<summary>set a property from a color - used by
		///fo:external-graphic for the page background colour from icc 
		///files.  </summary>
		public void setAttribute(short id, ibex4.color.FOColour color)
		{
			Property p = _properties[id];
			if (p == null)
			{
				p = _rc.getFactory().makeNew(id);
				this.addProperty(id, p);
			}
			// The colour's own specification is parsed back by the property.
			p.setSpecified(_rc, color.value);
		}


		/// <summary>
		/// The snapshot taken first marks the properties this object set itself, so inherited
		/// copies never overwrite them. The walk collects every enclosing wrapper or inline plus
		/// the first ancestor that is neither. They are applied outermost first, so a nearer
		/// ancestor's value overwrites a farther one for slots this object did not set.
		/// </summary>
		public void appendAttributesFromAllWrappersAndInlines(
			ObjectWithAttributes source)
		{
			// cache the properties we are in charge of. ie. We 
			// are not inheriting these
			PropertyMap originals = new PropertyMap(_properties);

			// A source that is not a wrapper or inline is copied from alone, with the same
			// protection of this object's own properties.
			if (!(source is FOWrapper) && !(source is FOInline))
			{
				internalAppendInheritedAttributes(source, false, originals);
				return;
			}
			GenericList l = new GenericList();
			for (ObjectWithAttributes o = source; o != null; o = o._parent)
			{
				l.Add(o);
				if (!(o is FOWrapper) && !(o is FOInline))
				{
					break;
				}
			}
			for (int i = l.Count - 1; i >= 0; i--)
			{
				internalAppendInheritedAttributes(
					(ObjectWithAttributes)l[i],
					true,
					originals);
			}
		}

		public ObjectWithAttributes appendAttributesFrom(ObjectWithAttributes source)
		{
			// Inlines gather properties through every enclosing wrapper or inline. Other objects
			// copy from the source alone.
			if (this is FOInline)
			{
				this.appendAttributesFromAllWrappersAndInlines(source);
			}
			else
			{
				internalAppendAttributes(source);
			}
			return this;
		}

		public void appendInheritedAttributes(ObjectWithAttributes source)
		{
			if (this is FOInline)
			{
				this.appendAttributesFromAllWrappersAndInlines(source);
			}
			else
			{
				internalAppendInheritedAttributes(source, false, null);
			}
		}

		///<summary>
		///A special function because inline do not appear under the
		///PageSequenceDocument. 
		///We need to give them access to the properties from the
		///page-sequence.
		///</summary>
		public void appendPageSequenceAttributes(RenderingContext rc)
		{
			FOPageSequence q = null;
			q = rc.getCurrentPageSequence();
			if (q != null)
			{
				// This copies the page sequence's number format, replacing any value this object
				// had.
				this._properties[Ids.FORMAT] =
					q.get(Ids.FORMAT);
			}
		}

		/// <param name="source">containing (parent) element</param>
		public void internalAppendAttributes(
			ObjectWithAttributes source)
		{
			if (source == null)
			{
				return;
			}
			// Every slot set on the source overwrites this object's slot, whether or not the
			// property is inheritable.
			foreach (System.Collections.DictionaryEntry entry in source._properties)
			{
				this._properties[(int)entry.Key] = (Property)entry.Value;
			}
		}

		/// <summary>Append inherited attributes from a containing
		///FO. 
		///</summary>
		/// <remarks>
		///	   <para>We need to step through
		///	       the list of inheritable object attributes
		///	   to inherit them from the containing FO object.
		///	   Inheritable objects attributes that
		///	   are already defined in this object do not need 
		///	   inheriting. - ie. we should keep our attributes.
		///	   </para>
		///	   <note>
		///	       That last statement is incorrect for some
		///	       attributes that apparently do not have an inherit
		///	       setting, but which should be inherited.  These
		///	       start-indent is an example of that.  They are
		///	       set in the ids module by turning the appendEvenIfNotInherited bit on.
		///	   </note></remarks>
		/// <param name="source">containing (parent) element</param>
		/// <param name="copyingFromNestedElements">
		/// Ignored in this version.</param>
		private void internalAppendInheritedAttributes(
			ObjectWithAttributes source,
			bool copyingFromNestedElements,
			PropertyMap originals)
		{
			// Only ids flagged as inherited or appendEvenIfNotInherited are copied. With originals
			// null, every such slot the source has overwrites ours. With originals given, any slot
			// this object already held in the snapshot is kept.
			for (int i = 0; i < _inheritedOrShouldBeInheritedProperties.Length; i++)
			{
				short k = _inheritedOrShouldBeInheritedProperties[i];
				bool inherit = true;
				if (originals != null && originals[k] != null)
				{
					inherit = false;
				}
				if (inherit)
				{
					Property p = source._properties[k];
					if (p != null)
					{
						this._properties[k] = p;
					}
				}
			}
		}

		/// <summary>Create a new attribute and add it to the map.</summary>
		/// <param name="rc">for location and on demand file loading</param>
		/// <param name="name">the name.</param>
		/// <param name="value">the value.</param>
		private void createProperty(RenderingContext rc,
			string name,
			string value)
		{
			// Ids that are known but unused make the factory return null, and then nothing is
			// stored.
			if (Ids.nameToId.ContainsKey(name))
			{
				short s = Ids.nameToId.getShort(name);
				createProperty(rc, s, value); // if the property is not used it won't be added
			}
			else if ("xml:space".Equals(name))
			{ // xerces generated xslfo does not remove xml:space from FOs.
				// There is no property for it, so it is accepted without a warning.
			}
			else
			{
				badAttributeWarning(name);
			}
		}

		public void createPropertiesFromExpander(
			RenderingContext rc,
			string name,
			string value)
		{
			if (Ids.nameToId.ContainsKey(name))
			{
				short s = IntHelper.shortFromObject(Ids.nameToId[name]);
				_rc.getFactory().createPropertiesUsingExpander(rc, this, s, value);
			}
			else
			{
				badAttributeWarning(name);
			}
		}

		private void badAttributeWarning(string name)
		{
			/* can occur due to xmlns:fo= - ignore - also as dont want to see
			 * the annoying warning from declarations which are always there. */
			if (name == null)
			{
				return;
			}
			// Namespace declarations arrive as attributes, so they are ignored rather than
			// reported.
			if (name.StartsWith("xmlns"))
			{
				return;
			}
			/* Pages dont have fo attributes and appear as an FODocument due to
			 * the need for two levels of attributes (see the _objectNumber att)*/

			if (!(this is DocumentBase) && _rc != null)
			{
				if (!_rc.Settings.SuppressUnknownAttributeError)
				{
					Logger.getLogger().info(
						this.getXMLLocation() +
						" attribute '" + name + "' is unknown"
						);
					AttributeSuggester.suggest(name);
				}
			}
		}

		public void createCompoundProperty(string name, string value)
		{
			// The name must split into exactly two parts around a single dot. Any other shape only
			// logs a warning.
			string[] s = RegexWrapper.Split(name, "\\.");
			if (s == null || s.Length != 2)
			{
				Logger.getLogger().warning(
					"Cannot set compound property '" + name + "'");
				return;
			}
			string shortName = s[0];
			if (!Ids.nameToId.ContainsKey(shortName))
			{
				this.badAttributeWarning(name);
				return;
			}
			short shortId = IntHelper.shortFromObject(Ids.nameToId[shortName]);
			Property parent = _properties[shortId];
			// The parent compound is created on demand, so the component can be set even when the
			// whole property was never written.
			if (parent == null)
			{
				parent = _rc.getFactory().makeNew(shortId);
				_properties[shortId] = parent;
			}
			string childName = s[1];
			if (!Ids.nameToId.ContainsKey(childName))
			{
				this.badAttributeWarning(name);
				return;
			}
			shortId = IntHelper.shortFromObject(Ids.nameToId[childName]);
			Property child = parent.get(shortId);
			// An unknown component of a known parent is ignored silently. Only names missing from
			// the id table warn.
			if (child != null)
			{
				child.setSpecified(_rc, value);
				// After a component changes, the parent re-sorts its min/opt/max parts so they
				// stay consistent.
				parent.postSetSortingOfMinOptMax(_rc, child);
			}
		}

		///<summary>Create a new attribute and add it to the map.</summary>
		///<param name="id">the name.</param>
		///<param name="value">the value.</param>
		private void createProperty(RenderingContext rc,
			short id,
			string value)
		{
			Property p = null;
			p = _rc.getFactory().make(id, value, PrecisionLevels.NOT_FROM_SHORTHAND);
			if (p == null)
			{
				return;
			}
			addProperty(id, p);
		}

		static ObjectWithAttributes()
		{
			_shortHandAndCompoundPropertyList = new GenericMap();
			_shortHandPropertyList = new GenericMap();

			// things cant be inherited if they're shorthand or
			// compound.

			_shortHandPropertyList.Add("background", 1);
			_shortHandPropertyList.Add("background-position", 1);
			_shortHandPropertyList.Add("border", 1);
			_shortHandPropertyList.Add("border-bottom", 1);
			_shortHandPropertyList.Add("border-color", 1);
			_shortHandPropertyList.Add("border-left", 1);
			_shortHandPropertyList.Add("border-right", 1);
			_shortHandPropertyList.Add("border-style", 1);
			_shortHandPropertyList.Add("border-spacing", 1);
			_shortHandPropertyList.Add("border-top", 1);
			_shortHandPropertyList.Add("border-width", 1);
			_shortHandPropertyList.Add("font", 1);
			_shortHandPropertyList.Add("margin", 1);
			_shortHandPropertyList.Add("padding", 1);
			_shortHandPropertyList.Add("page-break-before", 1);
			_shortHandPropertyList.Add("page-break-after", 1);
			_shortHandPropertyList.Add("page-break-inside", 1);
			_shortHandPropertyList.Add("position", 1);
			_shortHandPropertyList.Add("size", 1);
			_shortHandPropertyList.Add("vertical-align", 1);
			_shortHandPropertyList.Add("white-space", 1);
			_shortHandPropertyList.Add("text-decoration", 1);
			foreach (System.Collections.DictionaryEntry en in _shortHandPropertyList)
			{
				_shortHandAndCompoundPropertyList.Add(en.Key, en.Value);
			}
			_shortHandAndCompoundPropertyList.Add("space-after", 1);
			_shortHandAndCompoundPropertyList.Add("space-end", 1);
			_shortHandAndCompoundPropertyList.Add("space-start", 1);
			_shortHandAndCompoundPropertyList.Add("space-before", 1);

			// we need to create properties container objects so we can
			// use space-before.optimum etc.  And can't use the ibex: prefix
			// unless we put it in here.
			_shortHandPropertyList.Add("ibex:bleed-width", 1);
			_shortHandPropertyList.Add("ibex:trim-width", 1);


			// these are various means of storing the property id numbers
			{
				// Collects, once, the ids that child objects may copy from ancestors, over every
				// property id.
				GenericList l = new GenericList();
				for (short i = 0; i < Ids.names.Length; i++)
				{
					if (Ids.inherited[i] ||
					Ids.appendEvenIfNotInherited[i])
					{
						l.push_back(i);
					}
				}
				_inheritedOrShouldBeInheritedProperties = 
					(short[])l.ToArray(typeof(short));
			}
		}

		private string removeWhitespaceFromAttributeValue(string svalue)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Leading whitespace is dropped because nothing has been appended yet. After that,
			// each space, LF or CR becomes one space, and other whitespace such as tabs is
			// dropped. For example, "  a\n b" becomes "a  b". Trailing spaces and newlines remain
			// as spaces.
			for (int i = 0; i < svalue.Length; i++)
			{
				if (CharHelper.IsWhiteSpace(svalue[i]))
				{
					if (sb.Length != 0
						&& (svalue[i] == ' ' || svalue[i] == '\n' || svalue[i] == '\r'))
					{
						sb.Append(" "); // convert 'format'
					}
					continue;
				}
				sb.Append(svalue[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Create properties for ibex xslfo elements.
		/// <para>
		/// As we parse the file and get onStartElement information we
		/// need to create
		/// FOs and create properties for them.
		/// This is the class we use for that. 
		/// In this version we make a clone
		/// of the current  element (which requires a new constructor for
		/// FO) then call this constructor which is where we create the
		/// properties.
		/// </para>
		/// </summary>
		/// <param name="context">for line, character
		/// information for tracking errors.</param>
		/// <param name="sourceAttributes">from xml - 
		/// from xerces for example.</param>
		public ObjectWithAttributes createProperties(
			XMLContext context,
			GenericMap sourceAttributes)
		{
			// Values are created in two passes because some properties are only created, or only
			// computed correctly, once others exist. Shorthands are expanded, and space-*
			// compounds created, in the first pass. Everything else waits for the second pass.
			// svalue is indexed by enumeration position, so both loops must enumerate the same
			// unchanged map in the same order.
			if (sourceAttributes.Count == 0)
			{
				return this;
			}
			/* we need to create properties in the correct order */
			string[] svalue = new string[sourceAttributes.Count]; // unparsed property value
			int i = 0;
			foreach (System.Collections.DictionaryEntry x in sourceAttributes)
			{
				string sname = (string)x.Key;
				string svalue2 = (string)x.Value;
				// An empty or null value is skipped entirely, but the index still advances to keep
				// both passes aligned.
				if (svalue2 == null || svalue2.Length == 0)
				{
					i++;
					continue;
				}

				// Whitespace is only normalised when the value starts with whitespace. Values with
				// inner whitespace but no leading whitespace are passed through untouched.
				if (CharHelper.IsWhiteSpace(svalue2[0]))
				{
					svalue2 = removeWhitespaceFromAttributeValue(svalue2);
				}

				if (_shortHandPropertyList.Contains(sname))
				{
					createPropertiesFromExpander(_rc, sname, svalue2);
				}
				else if (_shortHandAndCompoundPropertyList.Contains(sname))
				{
					createProperty(_rc, sname, svalue2);
				}
				else
				{
					svalue[i] = svalue2;
				}
				i++;
			}
			// I create these in two passes because some calculations depend
			// on others having gone first  (and we dont know the order that
			// things will come in in.)
			// I also create these in two passes because the properties
			// will not be created if they are not used. 
			// (so create some properties first then others - the other
			// properties will not be created unless the other one already
			// exists).

			i=0;
			foreach (System.Collections.DictionaryEntry xx in sourceAttributes)
			{
				if (svalue[i]!=null)
				{
					string sname = (string)xx.Key;
					// A dotted name such as space-before.optimum sets a component of a compound
					// property. Plain names create a whole property.
					if (sname.IndexOf(".") > -1)
					{
						this.createCompoundProperty(sname, svalue[i]);
					}
					else
					{
						this.createProperty(_rc, sname, svalue[i]);
					}
				}
				i++;
			}
			return this;
		}


		public bool attributeExists(short id)
		{
			if (_properties[id]==null)
			{
				return false;
			}
			return true;
		}
        
		public void addProperty(short id, Property property)
		{
			if (property == null)
			{
				return;
			}
			this._properties[id] = property;
		}

		public string getSpecified(short id)
		{
			Property p = this.get(id);
			/* throws exception if value is not set, 
			* null it cannot find a default value. */
			if (p != null)
			{
				return p.getString(this);
			}
			return "";
		}

		///<summary> It is always possible that a value for the
		///attribute was specified on an element for which this 
		///property is <inherited /> from, in which case
		///the computed value is same as the specified value on that element.
		///</summary>
		public Property get(short id)
		{
			// Relative ids such as start/end are mapped to absolute ones through the writing mode.
			// Any writing mode other than lr-tb or rl-tb logs a message and looks the id up as if
			// it were absolute.
			if (!Ids.relative[id])
			{
				return this.get((int)id, null);
			}
			else
			{
				// resolve absolute value from writing mode and relative
				// property.
				// Style property implies a writing mode containing method.
				// meaning, you have to style your flow object to set writing
				// mode.
				string writingMode = this.get(Ids.WRITING_MODE).getString(this);
				/* Assume lr-tb writing mode. */
				if (!"lr-tb".Equals(writingMode) && !"rl-tb".Equals(writingMode))
				{
					Logger.getLogger().info(
						"Only the lr-tb and rl-tb writing modes are supported");
					return this.get(id, null);
				}
				int id2 =
					RelativeAttributeTranslator.findAbsoluteId(writingMode, id);
				return this.get(id2, id);
			}
		}

		private Property get(
			int absoluteId, 
			string relativeName)
		{
			int relativeId = -1;
			// A null relative name gives -1, which the lookup below treats as "no relative id".
			if (relativeName != null)
			{
				relativeId = IntHelper.intFromObject(
					Ids.nameToId[relativeName]);
			}
			return this.get(absoluteId, relativeId);
		}

		///<summary>
		///Get the attribute from the object or failing
		///that its parent object, failing that from
		///its parent etc. 
		///Objects are stored in a tree, all branches
		///of the tree have a 'location' object we
		///call Root. 
		///</summary>
		///<param name="absoluteId">fixed</param>
		///<param name="relativeId">will be translated to absolute
		///</param>
		private Property get(
			int absoluteId,
			int relativeId)
		{
			// Resolution walks up the parents only while the property is inherited or its value is
			// "inherit". For a non-inherited property, an absent value falls straight to the
			// factory default. Objects that use their parent's properties delegate the whole
			// lookup before any local slot is read.
			Property p;
			if (this is ibex4.interfaces.IUsePropertiesOfParent)
			{
				if (_parent != null)
				{
					p = _parent.get(absoluteId, relativeId);
					return p;
				}
			}
			ObjectWithAttributes o = this;
			bool inherited = Ids.inherited[absoluteId];
			bool allowsInherit = Ids.allowsInherit[absoluteId];
			Property tempProp = null;
			while (o != null)
			{
				// first try the absolute version
				tempProp = o._properties[absoluteId];
				// check if the relative value returns a value that isn't 
				// consequent of an explicit short hand being used on a relative
				// specification
				if (tempProp != null
					&& relativeId != -1
					&& tempProp.createdByShorthand()
					&& o._properties[relativeId] != null)
				{
					tempProp = o._properties[relativeId];
				}
				if (tempProp == null && relativeId != -1)
				{
					// the the relative version
					tempProp = o._properties[relativeId];
				}
				if (tempProp == null)
				{
					if (!inherited)
					{
						break;
					}
					o = o._parent;
				}
				else if (!tempProp.getIsInherit())
				{
					break;
				}
				else if (!allowsInherit)
				{
					Logger.getLogger().warning(
						"attribute '" + tempProp.getName() +
						"' cannot be 'inherit'"
						);
					o = o._parent;
				}
				else
				{
					o = o._parent;
				}
			}
			if (tempProp == null)
			{
				int idToUse = absoluteId;
				// A relative id of 0 is taken as unresolved, so the default is looked up by the
				// absolute id. -1 means no relative id was given.
				if (relativeId != 0 && relativeId != -1)
				{
					// assume that if the relative is 0 that its unresolved.
					idToUse = relativeId;
				}

				tempProp = _rc.getFactory().getDefault(idToUse);
			}
			// Null is only logged here. Callers that chain getString or getMps onto the result
			// will throw on it.
			if (tempProp == null)
			{
				Logger.getLogger().severe(
					"Request for attribute '" +
					Ids.names[absoluteId] +
					"' returned null");
			}
			return tempProp;
		}


		///<summary>late binding method to recalculate the height of an
		///object before breaking.  If
		///the height is calculated then moveDown and moveUp will work - allowing
		///an oversize block to have its children arranged properly.
		///</summary>
		public virtual void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			//this should be implemented to calc block progression dimension for
			//objects with variable bpds with various layouts (and move the contents if necessary)
		}

		
		///<summary>Returns the height after recalculation, or the unchanged height when it is
		///locked or cannot be recalculated.</summary>
		public int recalculate_own_block_progression_dimension(RenderingContext rc)
		{
			//this should be implemented to calc block progression dimension for
			//objects with variable bpds with various layouts (and move the contents if necessary)
			if (this.bpd_locked || !this.getBDPCanBeRecalculated())
			{
				return this.allocation_block_progression_dimension;
			}
			this.recalcOwnBPDAfterLockCheck(rc);
			this.postBPDCalculation();
			return this.allocation_block_progression_dimension;
		}

		///<summary>False for objects whose height is fixed once laid out, so
		///recalculate_own_block_progression_dimension leaves it.</summary>
		public virtual bool getBDPCanBeRecalculated()
		{
			return true;
		}

		///<summary>Runs after the height has been recalculated, for objects that
		///must adjust their content to the new height.</summary>
		public virtual void postBPDCalculation()
		{
		}


		public virtual System.Object Clone()
		{
			// MemberwiseClone copies _sequence, so the clone counts as the same original block for
			// isSameOriginalBlockOrLineset. The _properties assignment below shares the original's
			// array, so a property set through either object is seen by both. Traits and borders
			// are cloned, and a fresh object number is taken.
			ObjectWithAttributes o = (ObjectWithAttributes) this.MemberwiseClone();
			o._cloneOf = this;
			o.traits = (Traits) this.traits.Clone();
			o._properties = _properties; // // // because I cant be bothered to write this to clone its elements
			o.getNewId();
			if (_borders != null)
			{
                o._borders = (Borders)_borders.Clone();
			}
			return o;
		}

		///<summary>primarily for the addition of a RowCell onto a RowCell
		///to make a CellArea  used after a RowCell is split.</summary>
		public void setAreaFieldsFrom(ObjectWithAttributes other)
		{
			if (other == null)
			{
				return;
			}
			this.content_x = other.content_x;
			this.content_y = other.content_y;
			this.content_block_progression_dimension = other.content_block_progression_dimension;
			this.content_inline_progression_dimension = other.content_inline_progression_dimension;
			this.area_estimate = other.area_estimate;
			this.area_baseline = other.area_baseline;
			this.allocation_block_progression_dimension = other.allocation_block_progression_dimension;
			this.bpd_locked = other.bpd_locked;
			this.allocation_inline_progression_dimension = other.allocation_inline_progression_dimension;
			this.area_resolvedSpaceAfter = other.area_resolvedSpaceAfter;
			this.area_resolvedSpaceBefore = other.area_resolvedSpaceBefore;
			this.start_encroachment = other.start_encroachment;
			this.x = other.x;
			this.y = other.y;
			this.z_index = other.z_index;
		}

		public int getWidthMps()
		{
			return this.allocation_inline_progression_dimension;
		}

		/// <summary>
		/// Padding follows the same split rule as borders. The trailing part has no before padding,
		/// and the leading part has no after padding.
		/// </summary>
		public int getPaddingBefore()
		{
			if (this.getIsTrailingPart()) // 5.4.1 (a)
			{
				return 0;
			}
			return this.traits.padding_before;
		}

		public int getPaddingAfter()
		{
			if (this.getIsLeadingPart()) // 5.4.1  (b)
			{
				return 0;
			}
			return this.traits.padding_after;
		}

		///<summary>e.g. block-container</summary>
		public virtual bool isReferenceArea()
		{
			return false;
		}

		public void invalidateIndentCaches()
		{
			this.indentcache_startCached = false;
			this._cached_before_indent_is_set = false;
			this._cached_after_indent_is_set = false;
			this.indentcache_endCached = false;
		}

		public int getIndentStart()
		{
			if (this.indentcache_startCached)
			{
				return this.indentcache_start;
			}
			int indent = 0;
			if (useCSS(Ids.START_INDENT, Ids.MARGIN_LEFT))
			{
				indent = getIndentCSSStart();
			}
			else
			{
				indent = getIndentNativeStart();
			}
			// Start intrusion (for example, from side floats) is added after the indent is
			// computed, and the cached value includes it.
			indent += start_encroachment;
			this.indentcache_startCached = true;
			this.indentcache_start = indent;
			return indent;
		}

		public int getIndentEnd()
		{
			int indent = 0;
			if (useCSS(Ids.END_INDENT, Ids.MARGIN_RIGHT))
			{
				indent = getIndentCSSEnd();
			}
			else
			{
				indent = getIndentNativeEnd();
			}
			this.indentcache_endCached = true;
			this.indentcache_end = indent;
			return indent;
		}

		public int getIndentBefore()
		{
			if (this._cached_before_indent_is_set)
			{
				return this._cached_before_indent;
			}
			int indent = 0;
			if (useCSS(Ids.START_INDENT, Ids.MARGIN_TOP))
			{
				indent = getIndentCSSBefore();
			}
			else
			{
				indent = getIndentNativeBefore();
			}
			this._cached_before_indent_is_set = true;
			this._cached_before_indent = indent;
			return indent;
		}

		/// <summary>
		/// When the user agent prefers CSS, margins are used unless the indent property is set on
		/// this element. Otherwise the native indent is used unless a margin is set on this
		/// element. Only this element's own slots are checked, not its ancestors'.
		/// </summary>
		private bool useCSS(
			short indentId,
			short marginId)
		{
			bool prefer = false;
			if (_rc != null)
			{
				prefer = _rc.Settings.PreferCSS;
			}
			if (prefer)
			{
				if (attributeExists(indentId))
				{
					return false;
				}
				return true;
			}
			//Default is use native
			if (attributeExists(marginId))
			{
				return true;
			}
			return false;
		}


		public int getIndentAfter()
		{
			if (this._cached_after_indent_is_set)
			{
				return this._cached_after_indent;
			}
			int indent = 0;
			if (useCSS(Ids.START_INDENT, Ids.MARGIN_BOTTOM))
			{
				indent = getIndentCSSAfter();
			}
			else
			{
				indent = getIndentNativeAfter();
			}
			this._cached_after_indent_is_set = true;
			this._cached_after_indent = indent;
			return indent;
		}

		public bool propertyExistsOrExistsOnSomeParent(short id1, short id2)
		{
			if (propertyExistsOrExistsOnSomeParent(id1))
				return true;
			return propertyExistsOrExistsOnSomeParent(id2);
		}

		public bool propertyExistsOrExistsOnSomeParent(short id)
		{
			if (this._properties[id] != null)
			{
				return true;
			}
			if (!Ids.inherited[id])
			{
				return false;
			}
			if (this._parent == null)
			{
				return false;
			}
			return this._parent.propertyExistsOrExistsOnSomeParent(id);
		}

		/// <summary>
		/// An indent present here or on an inheritable ancestor is returned as is and not cached.
		/// Otherwise the value is rebuilt relative to the parent. For non-reference areas the terms
		/// cancel: r = indent - parent - pad - border, so x = parent + r + pad + border = indent.
		/// For example, indent 5000 with parent 2000 gives r = 1000 with pad 1000 and border 1000,
		/// and x = 5000.
		/// </summary>
		private int getIndentNativeStart()
		{
			if (this.propertyExistsOrExistsOnSomeParent(Ids.START_INDENT))
			{
				return this.get(Ids.START_INDENT).getMps(this);
			}
			int r = 0;
			int pad = getPaddingStart();
			// Unless the user agent allows it, region padding never contributes to indents.
			if (!_rc.Settings.AllowPaddingOnRegions)
			{
				if (this is FORegion)
				{
					pad = 0;
				}
			}
			int border = getBorderStartWidth();
			int x = 0;
			r = this.get(Ids.START_INDENT).getMps(this);
			if (this._parent != null)
			{
				r -= this._parent.getIndentStart();
			}
			r-=pad;
			r -= border;

			// Reference areas start a new coordinate origin, so the parent's indent is left
			// subtracted. For example, indent 5000 with parent 2000 gives 3000.
			if (isReferenceArea())
			{
				x = r+pad+border;
			}
			else
			{
				int parentIndent=0;
				if (this._parent != null)
				{
					parentIndent = this._parent.getIndentStart();
				}
				x = parentIndent + r + pad + border;
			}
			this.indentcache_start = x;
			this.indentcache_startCached = true;
			return x;
		}

		/// <summary>
		/// No before-indent property is read. With r = -parent - pad - border, a non-reference area
		/// always gets 0, and a reference area gets minus the parent's before indent.
		/// </summary>
		private int getIndentNativeBefore()
		{
			int pad = getPaddingBefore();
			if (!_rc.Settings.AllowPaddingOnRegions)
			{
				if (this is FORegion)
				{
					pad = 0;
				}
			}

			int border = getBorderBeforeWidth();
			int x = 0;
			int r = 0;
			if (this._parent != null)
			{
				r -= this._parent.getIndentBefore();
			}
			r-=pad;
			r -= border;

			if (isReferenceArea())
			{
				x = r+pad+border;
			}
			else
			{
				int parentIndent=0;
				if (this._parent != null)
				{
					parentIndent = this._parent.getIndentBefore();
				}
				x = parentIndent + r + pad + border;
			}
			this._cached_before_indent = x;
			this._cached_before_indent_is_set = true;
			return x;
		}


		/// <summary>
		/// The same arithmetic as the before side. A non-reference area comes to 0, and a reference
		/// area to minus the parent's after indent.
		/// </summary>
		private int getIndentNativeAfter()
		{
			int pad = getPaddingAfter();
			if (!_rc.Settings.AllowPaddingOnRegions)
			{
				if (this is FORegion)
				{
					pad = 0;
				}
			}

			int border = getBorderWidthAfter();
			int x = 0;
			int r = 0;
			if (this._parent != null)
			{
				r -= this._parent.getIndentAfter();
			}
            r -= pad;
			r -= border;

			if (isReferenceArea())
			{
				x = r+pad+border;
			}
			else
			{
				int parentIndent=0;
				if (this._parent != null)
				{
					parentIndent = this._parent.getIndentAfter();
				}
				x = parentIndent + r + pad + border;
			}
			this._cached_after_indent = x;
			this._cached_after_indent_is_set = true;
			return x;
		}

		private int getIndentCSSStart()
		{
			int x = 0;
			int pad = getPaddingStart();
			if (!_rc.Settings.AllowPaddingOnRegions)
			{
				if (this is FORegion)
				{
					pad = 0;
				}
			}
			int border = getBorderStartWidth();
			int x2 = 0;
			x = this.get(Ids.MARGIN_LEFT).getMps(this);
			// Reference areas add their margin, padding and border without the parent's indent.
			if (this.isReferenceArea())  // top level, but not region
			{
				x2 = x + pad + border;
			}
			else
			{
				int parentIndent = 0;
				if (this._parent != null)
				{
					parentIndent = this._parent.getInheritedIndentStartEx();
				}
				x2 = parentIndent + x + pad + border;
			}
			return x2;
		}

		private int getIndentCSSBefore()
		{
			int x = 0;
			int pad = getPaddingBefore();
			if (!_rc.Settings.AllowPaddingOnRegions)
			{
				if (this is FORegion)
				{
					pad = 0;
				}
			}
			int border = getBorderBeforeWidth();
			int x2 = 0;
			x = this.get(Ids.MARGIN_TOP).getMps(this);
			if (isReferenceArea())  // top level, but not region
			{
				x2 = x + pad + border;
			}
			else
			{
				int parentIndent = 0;
				if (this._parent != null)
				{
					parentIndent = this._parent.getInheritedIndentBefore();
				}
				x2 = parentIndent + x + pad + border;
			}
			return x2;
		}

		private int getIndentCSSAfter()
		{
			int x = 0;
			int pad = getPaddingAfter();
			if (!_rc.Settings.AllowPaddingOnRegions)
			{
				if (this is FORegion)
				{
					pad = 0;
				}
			}

			int border = getBorderWidthAfter();
			int x2 = 0;
			x = this.get(Ids.MARGIN_BOTTOM).getMps(this);
			if (isReferenceArea())  // top level, but not region
			{
				x2 = x + pad + border;
			}
			else
			{
				int parentIndent = 0;
				if (this._parent != null)
				{
					parentIndent = this._parent.getInheritedIndentAfter();
				}
				x2 = parentIndent + x + pad + border;
			}
			return x2;
		}

		/// <summary>
		/// A reference area is a new origin, so its children inherit an indent of 0 from it rather
		/// than its own indent.
		/// </summary>
		private int getInheritedIndentStartEx()
		{
			if (this is ibex4.interfaces.AReferenceArea)
			{
				return 0;
			}
			return this.getIndentStart();
		}

		private int getInheritedIndentBefore()
		{
			if (this is ibex4.interfaces.AReferenceArea)
			{
				return 0;
			}
			return this.getIndentBefore();
		}

		private int getInheritedIndentAfter()
		{
			if (this is ibex4.interfaces.AReferenceArea)
			{
				return 0;
			}
			return this.getIndentAfter();
		}

		private int getInheritedIndentEndEx()
		{
			if (this is ibex4.interfaces.AReferenceArea)
			{
				return 0;
			}
			return this.getIndentEnd();
		}

		private int getIndentCSSEnd()
		{
			int x = 0;
			int pad = getPaddingEnd();
			if (!_rc.Settings.AllowPaddingOnRegions)
			{
				if (this is FORegion)
				{
					pad = 0;
				}
			}
			int border = getBorderWidthEnd();
			int r = 0;
			x = this.get(Ids.MARGIN_RIGHT).getMps(this);

			if (this.isReferenceArea())  // top level, but not region
			{
				r = x + pad + border;
			}
			else
			{
				int parentIndent = 0;
				if (this._parent != null)
				{
					parentIndent = this._parent.getInheritedIndentEndEx();
				}
				r = parentIndent + x + pad + border;
			}
			return r;
		}



		///<summary>NB leaves out first indent only padding and border as 
		///padding and borders not concepts in same way in jni version
		/// ie. might be variable and might be modifiable.
		///</summary>
		public int getPaddingStart()
		{
			return this.traits.padding_start;
		}

		///<summary>NB leaves out first indent only padding and border as 
		///padding and borders not concepts in same way in jni version
		/// ie. might be variable and might be modifiable.
		///</summary>
		public int getPaddingEnd()
		{
			return this.traits.padding_end;
		}

		private int getIndentNativeEnd()
		{
			if (this.propertyExistsOrExistsOnSomeParent(Ids.END_INDENT))
			{
				return this.get(Ids.END_INDENT).getMps(this);
			}
			int r = 0;
			int pad = this.getPaddingEnd();
			if (!_rc.Settings.AllowPaddingOnRegions)
			{
				if (this is FORegion)
				{
					pad = 0;
				}
			}
			int border = getBorderWidthEnd();
			int x = 0;

			r = this.get(Ids.END_INDENT).getMps(this);
			if (this._parent != null)
			{
				r -= this._parent.getIndentEnd();
			}
			r-=pad;
			r -= border;

			if (isReferenceArea())
			{
				x = r+pad+border;
			}
			else
			{
				int parentIndent=0;
				if (this._parent != null)
				{
					parentIndent = this._parent.getIndentEnd();
				}
				x = parentIndent + r + pad + border;
			}
			return x;
		}

		public int getBorderAndPaddingStart()
		{
			return getBorderStartWidth() + this.getPaddingStart();
		}

		public int getBorderAndPaddingAfter()
		{
			return getBorderWidthAfter() + this.getPaddingAfter();
		}

		public int getBorderAndPaddingEnd()
		{
			return getBorderWidthEnd() + this.getPaddingEnd();
		}

		public int getBorderAndPaddingInline()
		{
			int x = this.getBorderAndPaddingStart();
			x += this.getBorderWidthEnd();
			x += this.getPaddingEnd();
			return x;
		}


		public int getBorderAndPaddingBlock()
		{
			// Split parts drop the before or after terms through the padding and border getters.
			int x = this.getBorderAndPaddingBefore();
			x += this.getBorderAndPaddingAfter();
			return x;
		}

		public int getTotalBordersAndPaddingInlineDirection()
		{
			int x = this.getBorderAndPaddingStart();
			x += this.getBorderAndPaddingEnd();
			return x;
		}

		public int amountOfLeftMargin()
		{
			return get(Ids.MARGIN_LEFT).getMps(this);
		}


		public int amountOfHorizontalMargin()
		{
			Property p = this.get(Ids.MARGIN_RIGHT);
			int amount = p.getMps(this) + this.amountOfLeftMargin();
			return amount;
		}



		/// <summary>Get the region-body or sub-region containing this object.</summary>
		/// <returns>this containing object, or null if at page level.</returns>
		public FORegion getContainingRegion()
		{
			// Sub-regions are skipped so that the enclosing body or side region is returned.
			for (ObjectWithAttributes o = this; o != null; o = o.getParent())
			{
				if (o is FORegion && ! (o is SubRegion))
				{
					return (FORegion) o;
				}
			}
			return null;
		}

		/// <summary>Get the containing static-content. Ie, a flow within a flow.</summary>
		/// <returns>this containing object, or null if not found.</returns>
		public FOStaticContent getContainingStaticContent()
		{
			for (ObjectWithAttributes o = this; o != null; o = o.getParent())
			{
				if (o is FOStaticContent)
				{
					return (FOStaticContent) o;
				}
			}
			return null;
		}

		///<summary>Is within a line, block, block-container or
		///footnote's body.</summary>
		///<returns>The inline, block or block level reference area 
		///wrapping this element, or null if there isn't one. </returns>
		public ObjectWithAttributes getContainingReferenceArea()
		{
			for (ObjectWithAttributes o = this; o != null; o = o.getParent())
			{
				if (o is ibex4.interfaces.AReferenceArea && ! (o is SubRegion))
				{
					return o;
				}
			}
			return null;
		}

		public FOPageSequence getContainingPageSequence()
		{
			for (ObjectWithAttributes o = this; o != null; o = o.getParent())
			{
				if (o is FOPageSequence)
				{
					return o as FOPageSequence;
				}
				// Content hangs below its page, and the page knows the sequence it belongs to.
				if (o is LogicalPage)
				{
					return ((LogicalPage)o).getPageSequence();
				}
			}
			// Reaching the top without finding a page sequence logs a warning as well as returning
			// null.
			Logger.getLogger().warning("could not get containing page sequence");
			return null;
		}


		public int getBorderAndPaddingBefore()
		{
			int pad = this.getPaddingBefore();
			int border = this.getBorderBeforeWidth();
			border += pad;
			return border;
		}


		public int getX()
		{
			return this.x;
		}

		/// <summary>Check if the block-level element exceeds the bpd of the containing
		/// region.</summary>
		/// <returns>Boolean</returns>
		public bool blockExceedsSizeOfContainingRegion()
		{
			// Compares full heights. With no containing region the answer is false.
			FORegion r = this.getContainingRegion();
			if (r != null)
			{
				if (r.allocation_block_progression_dimension < this.allocation_block_progression_dimension)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>Should this element be kept together within page or column square brackets?.</summary>
		public bool getKeepTogetherInPageOrColumn(RenderingContext rc, int mps)
		{
			// A keep-with-next inside the page forces keeping together, unless the block is
			// already taller than the region's content area, in which case splitting is allowed.
			if (this.keepWithNextWithinPage()) // spec 4.4.2
			{
				bool keep = true;
				FORegion r = this.getContainingRegion();
				if (r != null)
				{
					// next render will be accurate regardless.
					if (this.allocation_block_progression_dimension
						> r.content_block_progression_dimension)
					{
						keep = false;
					}
				}
				if (keep)
				{
					return true;
				}
			}
			Property p = this.get(Ids.KEEP_TOGETHER);
			Property n = p.get(Ids.WITHIN_COLUMN);
			if (!n.getIsAuto(this))
			{
				if ("always".Equals(n.getString(this)))
				{
					return true;
				}
				if (n.getInteger(this) > 0)
				{
					return true;
				}
			}
			Property n2 = p.get(Ids.WITHIN_PAGE);
			if (!n2.getIsAuto(this))
			{
				if ("always".Equals(n2.getString(this)))
				{
					// Keep "always" on a block taller than its region cannot be honoured, so the
					// block is allowed to split and a warning is logged.
					if (this.blockExceedsSizeOfContainingRegion())
					{
						Logger.getLogger().warning(
                            "block-level element has " +
							" keep-together='always' or keep-together.within-page='always'" +
							" but is larger than containing region.  Block" +
							" will be split over two pages"
							);
						return false;
					}
					return true;
				}
				// A numeric within-page keep is read as a percentage of this block's height. For
				// example, bpd 20000 with "50" gives a limit of 10000. If that is at most mps, the
				// keep is dropped. Values that do not parse as a plain number fall through to
				// false.
				if (n2.getInteger(this) > 0)
				{
					const string RE = "^(-?\\d+(\\.\\d*)?|\\.\\d+)$";
					RegexWrapper re = _rc.getRegexWrapperFactory().make(RE);
					if (re.getIsMatch(n2.getString(this)))
					{
						try
						{
							double d = DoubleHelper.Parse(n2.getString(this));
							int limit = (int)((this.allocation_block_progression_dimension * d) / 100.0);
							if (limit <= mps)
							{
								return false;
							}
							return true;
						}
						catch (System.Exception) // NumberFormatException
						{
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Reports whether any keep-together or keep-with-next is in force, without the size tests
		/// used by keepTogetherInPageOrColumn.
		/// </summary>
		public bool keepTogetherWithinPagePercentage()
		{
			if (this.keepWithNextWithinPage())
			{
				return true;
			}
			Property p = this.get(Ids.KEEP_TOGETHER);
			Property n = p.get(Ids.WITHIN_COLUMN);
			if (!n.getIsAuto(this))
			{
				if ("always".Equals(n.getString(this)))
				{
					return true;
				}
				if (n.getInteger(this) > 0)
				{
					return true;
				}
			}
			Property n2 = p.get(Ids.WITHIN_PAGE);
			if (!n2.getIsAuto(this))
			{
				if ("always".Equals(n2.getString(this)))
				{
					return true;
				}
				if (n2.getInteger(this) > 0)
				{
					return true;
				}
			}
			return false;
		}


		public void setPart(ePart sl)
		{
			_part = sl;
		}

		public bool getIsTrailingPart()
		{
			return _part == ePart.tail;
		}

		public bool getIsLeadingPart()
		{
			return ePart.head == _part;
		}

		public bool getHasNotBeenSplit()
		{
			return ePart.all == _part;
		}


		public bool getHasBeenSplit()
		{
			return ePart.all != _part;
		}

		/// <summary>
		/// Matches the exact runtime type only, so subclasses of t are not found. The search starts
		/// at the parent.
		/// </summary>
		public ObjectWithAttributes getContaining(System.Type t)
		{
			for (ObjectWithAttributes o = this._parent; o != null; o = o._parent)
			{
				if (o.GetType().Equals(t))
				{
					return o;
				}
			}
			return null;
		}

		public FOTable getContainingTable()
		{
			for (ObjectWithAttributes o = this; o != null; o = o._parent)
			{
				if (o is FOTable)
				{
					return (FOTable) o;
				}
			}
			return null;
		}

		public FOTableCell getContainingCell()
		{
			for (ObjectWithAttributes o = this; o != null; o = o._parent)
			{
				if (o is FOTableCell)
				{
					return (FOTableCell) o;
				}
			}
			return null;
		}

		public FOTableBody getContainingTableBody()
		{
			for (ObjectWithAttributes o = this; o != null; o = o._parent)
			{
				if (o is FOTableBody)
				{
					return (FOTableBody) o;
				}
			}
			return null;
		}

		public FOTableHeaderOrFooter getContainingTableHeaderOrFooter()
		{
			for (ObjectWithAttributes o = this; o != null; o = o._parent)
			{
				if (o is FOTableHeaderOrFooter)
				{
					return (FOTableHeaderOrFooter) o;
				}
			}
			return null;
		}

		public bool getHasProperty(short id)
		{
			if (_properties[id]==null)
			{
				return false;
			}
			return true;
		}

		public bool hasAnyPropertiesFromGroup(int[] props)
		{
			for (int i = 0; i < props.Length; i++)
			{
				if (_properties[props[i]]!=null)
				{
					return true;
				}
			}
			return false;
		}

		public void calcBackgroundTraits()
		{
			Property a = this.get(Ids.BACKGROUND_COLOR);
			background_color = a.getColor(this);
		}

		public void invalidateTraits()
		{
			_traitsAreValid = false;
		}

		/// <summary>
		/// Traits do not record which part of a split element this is, so a split object always
		/// reports its traits as stale.
		/// </summary>
		public bool traitsAreValid()
		{
			if (!_traitsAreValid)
			{
				return false;
			}
			/* traits omit part + others */
			if (this.getHasBeenSplit())
			{
				return false;
			}
			return true;
		}

		///<summary>Traits with the orientation taken from the parent, or zero at the top.</summary>
		public ObjectWithAttributes calcTraits()
		{
			eReferenceOrientation orientationOfParent = eReferenceOrientation.zero;
			if (_parent != null)
			{
				orientationOfParent = _parent.traits_orientation;
			}
			calcTraits(orientationOfParent);
			return this;
		}

		public void calcTraits(eReferenceOrientation orientationOfParent)
		{
			this._traitsAreValid = true;
			this.traits_rtl = "rl-tb".Equals(this.get(Ids.WRITING_MODE).getString(this));
			this.traits_orientation = this.calculateRotation(orientationOfParent);
			border_style style =
				Styles.translate(this.get(Ids.BORDER_AFTER_STYLE).getString(this));
			// A split part that is not the trailing one ends at a break, so its after border is
			// dropped unless the conditional width says retain. With style NONE the width is
			// forced to 0.
			if (getHasBeenSplit())
			{
				if (!getIsTrailingPart())
				{
					if (!getRetainAfterBorderOnSplit())
					{
						style = border_style.none;
					}
				}
			}
			traits.borderAfter.setStyle(style);
			traits.borderAfter.setUncollapsedStyle(style);
			if (style == border_style.none)
			{
				traits.borderAfter.width = 0;
			}
			else
			{
				traits.borderAfter.color = this.get(Ids.BORDER_AFTER_COLOR).getColor(this);
				traits.borderAfter.width = this.get(Ids.BORDER_AFTER_WIDTH).getMps(this); //CONDITIONS
				traits.borderAfter.uncollapsedWidth = traits.borderAfter.width;
			}

			style = Styles.translate(this.get(Ids.BORDER_BEFORE_STYLE).getString(this));
			// The mirror rule applies to the before border: any part other than the leading one
			// drops it unless retained.
			if (getHasBeenSplit())
			{
				if (!getIsLeadingPart())
				{
					if (!getRetainBeforeBorderOnSplit())
					{
						style = border_style.none;
					}
				}
			}
			traits.borderBefore.setStyle(style);
			traits.borderBefore.setUncollapsedStyle(style);
			if (style == border_style.none)
			{
				traits.borderBefore.width = 0;
			}
			else
			{
				traits.borderBefore.color = this.get(Ids.BORDER_BEFORE_COLOR).getColor(this);
				traits.borderBefore.width = this.get(Ids.BORDER_BEFORE_WIDTH).getMps(this); //CONDITIONS
				traits.borderBefore.uncollapsedWidth = traits.borderBefore.width;
			}

			style = Styles.translate(this.get(Ids.BORDER_START_STYLE).getString(this));
			traits.borderStart.setStyle(style);
			traits.borderStart.setUncollapsedStyle(style);
			// Start and end borders do not depend on splitting. With style NONE their width is
			// left at whatever it was before.
			if (style != border_style.none)
			{
				traits.borderStart.color = this.get(Ids.BORDER_START_COLOR).getColor(this);
				traits.borderStart.width = this.get(Ids.BORDER_START_WIDTH).getMps(this); //CONDITIONS
				traits.borderStart.uncollapsedWidth = traits.borderStart.width;
			}
			style = Styles.translate(this.get(Ids.BORDER_END_STYLE).getString(this));
			traits.borderEnd.setStyle(style);
			traits.borderEnd.setUncollapsedStyle(style);
			if (style != border_style.none)
			{
				traits.borderEnd.color = this.get(Ids.BORDER_END_COLOR).getColor(this);
				traits.borderEnd.width = this.get(Ids.BORDER_END_WIDTH).getMps(this); //CONDITIONS
				traits.borderEnd.uncollapsedWidth = traits.borderEnd.width;
			}
			traits.padding_after = this.get(Ids.PADDING_AFTER).getMps(this);
			// Negative padding is clamped to 0 after a warning. The same applies to each of the
			// four sides.
			if (traits.padding_after < 0)
			{
				Logger.getLogger().warning("element from " +
					this.getXMLLocation() +
					" has negative padding.  Padding cannot be negative, see spec 7.7.35 "
					);
				traits.padding_after = 0;
			}
			traits.padding_before = this.get(Ids.PADDING_BEFORE).getMps(this);
			if (traits.padding_before < 0)
			{
				Logger.getLogger().warning("element from " +
					this.getXMLLocation() +
					" has negative padding.  Padding cannot be negative, see spec 7.7.35 "
					);
				traits.padding_before = 0;
			}
			traits.padding_end = this.get(Ids.PADDING_END).getMps(this);
			if (traits.padding_end < 0)
			{
				Logger.getLogger().warning("element from " +
					this.getXMLLocation() +
					" has negative padding.  Padding cannot be negative, see spec 7.7.35 "
					);
				traits.padding_end = 0;
			}
			traits.padding_start = this.get(Ids.PADDING_START).getMps(this);
			if (traits.padding_start < 0)
			{
				Logger.getLogger().warning("element from " +
					this.getXMLLocation() +
					" has negative padding.  Padding cannot be negative, see spec 7.7.35 "
					);
				traits.padding_start = 0;
			}
			// Variable border sets (one segment per spanned column, chained through next) and
			// borders resolved by a collapsed-border resolver are built elsewhere. Only fixed ones
			// are filled from the traits here.
			if (this._borders.next == null && !_bordersResolved)
			{
				setFixedBorders();
			}
			calcBackgroundTraits();
			traits.color = this.get(Ids.COLOR).getColor(this);
		}

		///<summary>adapt traits to BorderSet logic</summary>
		protected void setFixedBorders()
		{
			// Before and after are top and bottom; start and end are left and right, swapped for
			// right-to-left writing.
			BorderTraits left = traits_rtl ? traits.borderEnd : traits.borderStart;
			BorderTraits right = traits_rtl ? traits.borderStart : traits.borderEnd;
			_borders.width_top = traits.borderBefore.width;
			_borders.width_bottom = traits.borderAfter.width;
			_borders.width_left = left.width;
			_borders.width_right = right.width;
			_borders.width_start = traits.borderStart.width;
			_borders.width_end = traits.borderEnd.width;
			_borders.width_top_uncollapsed = traits.borderBefore.uncollapsedWidth;
			_borders.width_bottom_uncollapsed = traits.borderAfter.uncollapsedWidth;
			_borders.width_left_uncollapsed = left.uncollapsedWidth;
			_borders.width_right_uncollapsed = right.uncollapsedWidth;
			_borders.style_top = traits.borderBefore.style;
			_borders.style_bottom = traits.borderAfter.style;
			_borders.style_left = left.style;
			_borders.style_right = right.style;
			_borders.color_top = traits.borderBefore.color;
			_borders.color_bottom = traits.borderAfter.color;
			_borders.color_left = left.color;
			_borders.color_right = right.color;
		}

		///<summary>Sets the style of one side; none and hidden also take its width away.</summary>
		public void setBorder(border_side which, border_style style)
		{
			setBorder(which, style, getBorderSideWidth(which), traits_rtl);
		}

		///<summary>Sets the style and width of one side. rtl tells whether the left side is the
		///end side, so the start and end widths follow.</summary>
		public void setBorder(border_side which, border_style style, int width, bool rtl)
		{
			if (style == border_style.none || style == border_style.hidden)
			{
				width = 0;
			}
			switch (which)
			{
				case border_side.top:
					_borders.style_top = style;
					break;
				case border_side.bottom:
					_borders.style_bottom = style;
					break;
				case border_side.left:
					_borders.style_left = style;
					break;
				case border_side.right:
					_borders.style_right = style;
					break;
			}
			setBorder_SideWidth(which, width, rtl);
		}

		public void setBorder_SideWidth(border_side which, int width)
		{
			setBorder_SideWidth(which, width, traits_rtl);
		}

		private void setBorder_SideWidth(border_side which, int width, bool rtl)
		{
			switch (which)
			{
				case border_side.top:
					_borders.width_top = width;
					break;
				case border_side.bottom:
					_borders.width_bottom = width;
					break;
				case border_side.left:
					_borders.width_left = width;
					if (rtl) _borders.width_end = width; else _borders.width_start = width;
					break;
				case border_side.right:
					_borders.width_right = width;
					if (rtl) _borders.width_start = width; else _borders.width_end = width;
					break;
			}
		}

		private int getBorderSideWidth(border_side which)
		{
			switch (which)
			{
				case border_side.top:
					return _borders.width_top;
				case border_side.bottom:
					return _borders.width_bottom;
				case border_side.left:
					return _borders.width_left;
				default:
					return _borders.width_right;
			}
		}

		public virtual void dumpPosition()
		{
		}

		public void checkObjectIsChildOfFODocument()
		{
			ObjectWithAttributes o = this;
			// Stops in the debugger when the object is not under an FO document.
			while (o != null && !(o is FODocument_Implementation))
			{
				o = o.getParent();
			}
			if (!(o is FODocument_Implementation))
			{
				System.Diagnostics.Debugger.Break();
			}
		}

		public break_type getPageBreakBefore()
		{
			// Only the first part, or an unsplit element, can force a break before. Later parts
			// report auto.
			if (this.getHasBeenSplit())
			{
				if (!this.getIsLeadingPart())
				{ // 4.2.7(c)
					return break_type.none;
				}
			}

			Property r1 = this.get(Ids.BREAK_BEFORE);

			string t = r1.getString(this);
			if ("auto".Equals(t))
			{
				return break_type.none;
			}
			if ("page".Equals(t))
			{
				return break_type.page_before;
			}
			if ("odd-page".Equals(t))
			{
				return break_type.odd_page;
			}
			if ("even-page".Equals(t))
			{
				return break_type.even_page;
			}
			return break_type.none;
		}

		public bool getPageBreakAfter()
		{
			// Only the last part, or an unsplit element, can force a break after. Of the after
			// values, only "page" counts here.
			if (this.getHasBeenSplit())
			{
				if (!this.getIsTrailingPart())
				{ // 4.2.7(d)
					return false;
				}
			}

			Property r2 = this.get(Ids.BREAK_AFTER);
			string t = r2.getString(this);
			if ("page".Equals(t))
			{
				return true;
			}
			return false;
		}

		public int getBlockProgressionDimension()
		{
			return this.allocation_block_progression_dimension;
		}

		///<summary>
		/// Change rotation to consider rotation set by parent object.
		/// For this to work all rotation giving elements must
		/// call this.  At the very least:
		/// Block, region-**, block-container, flow.  Flow just works
		/// because it is a block.  So in fact its just the 
		/// block derived things and the region.
		///
		/// The master processor needs to call this in
		/// FOLine and FOText to get the full effect.  Also in block
		/// and region-before.
		/// </summary>
		public eReferenceOrientation calculateRotation(eReferenceOrientation orientationOfParent)
		{
			// Only reference areas add their own reference-orientation. Other objects keep the
			// parent's orientation. Unlisted values add 0. For example, a parent at 270 with "180"
			// gives 450 % 360 = 90. After % the value lies between -359 and 359, and negatives are
			// shifted up by 360. For example, -90 becomes 270.
			eReferenceOrientation orientation = orientationOfParent;
			if (this is ibex4.interfaces.AReferenceArea)
			{
				string val_o = get(Ids.REFERENCE_ORIENTATION).getString(this);
				int degrees = OrientationHelper.translate(orientation);
				if ("90".Equals(val_o))
				{
					degrees += 90;
				}
				else if ("180".Equals(val_o))
				{
					degrees += 180;
				}
				else if ("270".Equals(val_o))
				{
					degrees += 270;
				}
				else if ("-90".Equals(val_o))
				{
					degrees -= 90;
				}
				else if ("-180".Equals(val_o))
				{
					degrees -= 180;
				}
				else if ("-270".Equals(val_o))
				{
					degrees -= 270;
				}
				degrees %= 360;
				if (degrees > 360)
				{
					degrees -= 360;
				}
				if (degrees < 0)
				{
					degrees += 360;
				}
				// A result that is not a multiple of 90 leaves the parent's orientation unchanged.
				if (degrees == 0)
				{
					orientation = eReferenceOrientation.zero;
				}
				else if (degrees == 90)
				{
					orientation = eReferenceOrientation.ninety;
				}
				else if (degrees == 180)
				{
					orientation = eReferenceOrientation.one_eighty;
				}
				else if (degrees == 270)
				{
					orientation = eReferenceOrientation.two_seventy;
				}
				return orientation;
			}
			return orientationOfParent;
		}

		///<summary>used so that a genuine xml error can be separated from
		///someone failing to write the object so that it puts the
		///correct location information in.</summary>
		public string getXMLLocation()
		{
			int ln = _location_line;
			FOStaticContent sc = getContainingStaticContent();
			// Static content is parsed from its own fragment, so its line numbers are offset by
			// the line where the static content starts. The -1 avoids counting that line twice.
			if (sc != null)
			{
				ln += sc.getLocationLine() - 1;
			}

			System.Text.StringBuilder sbuilder = new System.Text.StringBuilder();
			sbuilder.Append("line " + ln + " pos " + _location_pos);
			return sbuilder.ToString();
		}

		///<summary> Refactored. Do before doing anything else  </summary>
		public void setProperties_ZOrder_Parent(GenericMap attrs, XMLContext context, bool set_parent)
		{
			// The location is captured first so that warnings raised while creating properties
			// report the right line.
			if (context.current_itr != null)
			{
				_location_line = context.current_itr.getLineNumber();
				_location_pos = context.current_itr.getLinePosition();
			}
			// The parent must be set before the wrapper copy, because that copy walks _parent.
			// Wrapper values are copied before this element's own attributes are created, so the
			// element's own values overwrite them. Callers that place the object themselves pass
			// set_parent false.
			if (set_parent)
			{
				setParent(context.peekWrapperStack());
				this.copyInheritedPropertiesFromContainingWrapper();
			}
			if (attrs != null)
			{
				createProperties(context, attrs);
			}
			// Default paint order is the nesting depth times 5. For example, depth 4 gives 20,
			// leaving room for the +1 and +3 offsets used by background image and text. An
			// explicit z-index replaces the value outright and is not scaled.
			z_index = context.xml_depth * 5;
			if (this.getHasProperty(Ids.Z_INDEX))
			{
				int z = get(Ids.Z_INDEX).getInteger(this);
				z_index = z;
			}
		}

		public void offsetObjectAndChildren(int x, int y)
		{
			this.offsetObject(x, y);
			this.offsetChildren(x, y);
		}

		public void offsetObject(int x, int y)
		{
			// The baseline moves only along the axis it is measured on.
			// textarea_controllingBaselineIsX selects x for rotated text and y otherwise.
			if (x != 0)
			{
				this.x += x;
				this.content_x += x;
				this.allocation_offset_left_edge += x;
				if (this.textarea_controllingBaselineIsX)
				{
					this.area_baseline += x;
				}
			}
			if (y != 0)
			{
				this.y += y;
				this.content_y = content_y + y;
				this.allocation_offset_top_edge += y;
				if (!this.textarea_controllingBaselineIsX)
				{
					this.area_baseline += y;
				}
			}
		}

		public virtual void offsetChildren(int x, int y)
		{
			// nothing by default
		}

		public bool keepWithNextWithinPage()
		{
			// The leading part of a split element is followed by its own continuation, so a keep
			// with the next element does not apply to it.
			if (this.getHasBeenSplit())
			{
				if (this.getIsLeadingPart())
				{
					return false;
				}
			}
			if (!this.getHasProperty(Ids.KEEP_WITH_NEXT))
			{
				return false;
			}
			Property keep = this.get(Ids.KEEP_WITH_NEXT);
			if (this.keepWithinColumn(keep))
			{
				return true;
			}
			return this.keepWithinPage(keep);
		}

		public bool keepWithNextWithinColumn()
		{
			if (this.getHasBeenSplit())
			{
				if (this.getIsLeadingPart())
				{
					return false;
				}
			}
			if (!this.getHasProperty(Ids.KEEP_WITH_NEXT))
			{
				return false;
			}
			Property keep = this.get(Ids.KEEP_WITH_NEXT);
			if (this.keepWithinLine(keep))
			{
				return true;
			}
			return this.keepWithinColumn(keep);
		}

		public bool keepWithNextWithinLine()
		{
			if (this.getHasBeenSplit())
			{
				if (this.getIsLeadingPart())
				{
					return false;
				}
			}
			if (!this.getHasProperty(Ids.KEEP_WITH_NEXT))
			{
				return false;
			}
			Property keep = this.get(Ids.KEEP_WITH_NEXT);
			return this.keepWithinLine(keep);
		}

		///<summary>
		///@param the property which holds the keep 
		///instructions.
		///</summary>
		private bool keepWithinColumn(Property keep)
		{
			// Any value other than "auto" or "0", meaning "always" or a positive strength, counts
			// as a keep.
			Property p = keep.get(Ids.WITHIN_COLUMN);
			string s = p.getString(this);
			if ("auto".Equals(s))
			{
			}
			else if ("0".Equals(s))
			{
			}
			else
			{
				return true;
			}
			return false;
		}

		///<summary>
		///@param the property which holds the keep 
		///instructions.
		///</summary>
		public bool keepWithinPage(Property keep)
		{
			Property p = keep.get(Ids.WITHIN_PAGE);
			string s = p.getString(this);
			if ("auto".Equals(s))
			{
			}
			else if ("0".Equals(s))
			{
			}
			else
			{
				return true;
			}
			return false;
		}

		///<summary>
		///@param keep the property which holds the keep 
		///instructions
		///</summary>
		private bool keepWithinLine(Property keep)
		{
			Property p = keep.get(Ids.WITHIN_LINE);
			string s = p.getString(this);
			if ("auto".Equals(s))
			{
			}
			else if ("0".Equals(s))
			{
			}
			else
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A within-page keep is tested first, then a within-column keep. Either one is enough.
		/// </summary>
		public bool getHasKeepWithNextWithinPageOrColumn()
		{
			if (this.getHasBeenSplit())
			{
				if (this.getIsLeadingPart())
				{
					return false;
				}
			}
			Property r3 = this.get(Ids.KEEP_WITH_NEXT);
			Property r4 = r3.get(Ids.WITHIN_PAGE);
			string t = r4.getString(this);
			if ("auto".Equals(t))
			{
			}
			else if ("0".Equals(t))
			{
			}
			else
			{
				return true;
			}

			Property r2 = r3.get(Ids.WITHIN_COLUMN);
			t = r2.getString(this);
			if ("auto".Equals(t))
			{
			}
			else if ("0".Equals(t))
			{
			}
			else
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The within-line keep is tested first, then the within-column keep. As with
		/// keep-with-next, a leading part never keeps.
		/// </summary>
		public bool keepWithPreviousOnLine()
		{
			if (this.getHasBeenSplit())
			{
				if (this.getIsLeadingPart())
				{
					return false;
				}
			}
			Property r2 = this.get(Ids.KEEP_WITH_PREVIOUS);
			Property r3 = r2.get(Ids.WITHIN_LINE);
			string t = r3.getString(this);
			if ("auto".Equals(t))
			{
			}
			else if ("0".Equals(t))
			{
			}
			else
			{
				return true;
			}

			Property r1 = r2.get(Ids.WITHIN_COLUMN);
			t = r1.getString(this);
			if ("auto".Equals(t))
			{
			}
			else if ("0".Equals(t))
			{
			}
			else
			{
				return true;
			}
			return false;
		}

		///<summary> push and pop are to be used in recreate 
		///- but not just in block recreate.
		///
		///They are used when calling addArea.
		///</summary>
		protected void pushSplitStatus()
		{
			// A single slot is used, so pushes cannot nest. A second push overwrites the first.
			this._pushedSplitStatus = _part;
		}

		protected void popSplitStatus()
		{
			this._part = _pushedSplitStatus;
		}

		public ibex4.properties.Property internalGet(short id)
		{
			return this._properties[id];
		}


		///<summary> simple since this deals with properties only</summary>
		protected string getTextAlignConsideringWritingMode()
		{
			return getAlignConsideringWritingMode(Ids.TEXT_ALIGN);
		}

		protected string getTextAlignLastConsideringWritingMode()
		{
			return getAlignConsideringWritingMode(Ids.TEXT_ALIGN_LAST);
		}

		private string getAlignConsideringWritingMode(short id)
		{
			string r4 = this.get(id).getString(this);
			bool rtl = traits_rtl;
			// Objects that take properties from their parent also take its direction. In
			// right-to-left text, start maps to right and end maps to left.
			if (this is ibex4.interfaces.INotAnAttributeSource)
			{
				if (_parent != null)
				{
					rtl = _parent.traits_rtl;
				}
			}

			if (this is ibex4.interfaces.IUsePropertiesOfParent)
			{
				if (_parent != null)
				{
					rtl = _parent.traits_rtl;
				}
			}
			if (rtl)
			{
				if ("start".Equals(r4))
				{
					r4 = "right";
				}
				else if ("end".Equals(r4))
				{
					r4 = "left";
				}
			}
			return r4;
		}

		///<summary>declared to be used by FOBlockContainer - done
		///through using the PageSequence id numbers.  This is
		///necessary because otherwise we can't account for page
		///numbers.  Also declared here so that all FOs know
		///what it is.</summary>
		protected void clearAttributes()
		{
			_properties.Clear();
		}

		public virtual void initialiseBorderSet()
		{
			this._borders = new Borders();
		}

		public Borders getBorders()
		{
			return this._borders;
		}

		/// <summary>
		/// Only an unbroken run of wrappers directly above this object is collected. The first
		/// non-wrapper ancestor stops the walk and is not included.
		/// </summary>
		private void copyInheritedPropertiesFromContainingWrapper()
		{
			GenericList l = null;
			for (ObjectWithAttributes parent = this._parent; parent != null; parent = parent._parent)
			{
				if (!(parent is FOWrapper))
				{
					break;
				}
				if (l == null)
				{
					l = new GenericList();
				}
				l.Add(parent);
			}
			if (l == null)
			{
				return;
			}
			this.copyInheritedObjectsFrom(l);
		}

		/// <summary>
		/// called from  addArea</summary>
		public void copyInheritedObjectsFrom(GenericList sources)
		{
			if (sources == null || sources.size() == 0)
			{
				return;
			}
			// The snapshot protects this object's own properties. Sources are applied from last
			// (outermost) to first, so the nearest source wins.
			PropertyMap originals = new PropertyMap(this._properties);
			for (int i = sources.Count - 1; i >= 0; i--)
			{
				ObjectWithAttributes o = (ObjectWithAttributes)sources[i];
				internalAppendInheritedAttributes(o, true, originals);
			}
		}

		public virtual void dumpBorders()
		{
			if (this._borders != null)
			{
				Logger.getLogger().info("borders top " + _borders.width_top + " bottom " + _borders.width_bottom +
					" left " + _borders.width_left + " right " + _borders.width_right);
			}
		}

		public void setBordersCollapsedToCells(bool value)
		{
			_bordersCollapsedToCells = value;
		}

		public int getBorderStartWidth()
		{
			if (_bordersCollapsedToCells)
			{
				return 0;
			}
			return traits.borderStart.width;
		}

		public int getBorderWidthEnd()
		{
			if (_bordersCollapsedToCells)
			{
				return 0;
			}
			return traits.borderEnd.width;
		}

		/// <summary>
		/// A leading part ends at a break, so it has no after border unless retained. Collapsed
		/// cell borders also give 0.
		/// </summary>
		public int getBorderWidthAfter()
		{
			if (getIsLeadingPart() && !getRetainAfterBorderOnSplit())
			{
				return 0;
			}

			if (_bordersCollapsedToCells)
			{
				return 0;
			}
			int m = _borders.getMaxBorderWidthAfter();
			return m;
		}

		public int getBorderBeforeWidth()
		{
			if (_bordersCollapsedToCells)
			{
				return 0;
			}
			int m = _borders.getMaxBorderWidthBefore();
			// A trailing part starts after a break, so it has no before border unless retained.
			if (getIsTrailingPart())
			{
				if (!getRetainBeforeBorderOnSplit())
				{
					m = 0;
				}
			}
			return m;
		}

		public bool getRetainAfterBorderOnSplit()
		{
			if (_retainAfterBorderWhenSplit == 0)
			{
				// Passing BORDER_AFTER_WIDTH as both the absolute and the relative id makes the
				// lookup also try the same slot as the relative fallback. The result is cached as
				// a tri-state: 0 means not yet computed, 1 means retain and -1 means discard. The
				// cache is never reset, so later property changes are not seen.
				ibex4.properties.compound.BorderWidthLengthConditionalProperty p =
					(ibex4.properties.compound.BorderWidthLengthConditionalProperty)
					this.get(Ids.BORDER_AFTER_WIDTH, Ids.BORDER_AFTER_WIDTH);
				if (p.getRetain())
				{
					_retainAfterBorderWhenSplit = 1;
				}
				else
				{
					_retainAfterBorderWhenSplit = -1;
				}
			}
			return (_retainAfterBorderWhenSplit == 1);
		}

		public bool getRetainBeforeBorderOnSplit()
		{
			if (_retainBeforeBorderWhenSplit == 0)
			{
				// Same tri-state cache as the after border, but for the before border. It is
				// computed once from the conditional border width's retain flag.
				ibex4.properties.compound.BorderWidthLengthConditionalProperty p =
					(ibex4.properties.compound.BorderWidthLengthConditionalProperty)
					this.get(Ids.BORDER_BEFORE_WIDTH, Ids.BORDER_BEFORE_WIDTH);
				if (p.getRetain())
				{
					_retainBeforeBorderWhenSplit = 1;
				}
				else
				{
					_retainBeforeBorderWhenSplit = -1;
				}
			}
			return (_retainBeforeBorderWhenSplit == 1);
		}

		public virtual string getDescriptionForErrorMessages()
		{
			return "object";
		}

		public virtual bool getCanContainCharacterData()
		{
			return false;
		}

		public string getId()
		{
			string id = get(Ids.ID).getString(this);
			return id;
		}

		///<summary> Used in flows</summary>
		public bool idIs(string id)
		{
			if (id.Equals(getId()))
			{
				return true;
			}
			return false;
		}

		///<summary> Used in flows</summary>
		public bool getIsFencedAtTop()
		{
			// Reference areas, padding or a border separate this block's space from its
			// children's, so the space does not collapse through it.
			if (this is ibex4.interfaces.AReferenceArea)
			{
				return true;
			}
			int pb = this.getPaddingBefore();
			if (pb > 0)
			{
				return true;
			}
			int bw = this.getBorderBeforeWidth();
			return (bw != 0);
		}

		///<summary> Used in flows.  Actually called [area].isFencedAtBottom in old core.
		///Name changed for clarity.</summary>
		public bool getIsFencedAtBottom()
		{
			/* Because area borders in the same block are collapsed we get double 
			 * spacing between footnotes if we collapse block borders.
			 * Footnotes are blocks too. 
			 */
			if (this is ibex4.interfaces.AReferenceArea)
			{
				return true;
			}
			int pa = this.getPaddingAfter();
			if (pa > 0)
			{
				return true;
			}
			int bw = this.getBorderWidthAfter();
			return (bw != 0);
		}

		public void setBordersToCloneOf(ObjectWithAttributes other)
		{
			if (other != null && other._borders != null)
			{
                _borders = (Borders)other._borders.Clone();
				return;
			}
			_borders = null;
		}

		/// <summary>This is a nice version, the only one which might be called
		/// more than once from parent objects is the one that does the work.</summary>
		public void write(ibex4.destinations.WriterAdapter adapter, AreaStack stack, TransformationStack tstack, bool add_objects, epass_type pass_type)
		{
			// Only objects that supply a writer are written. All others log a warning.
			if (this is ibex4.interfaces.IPDFWritable)
			{
				ibex4.interfaces.IPDFWritable writable = (ibex4.interfaces.IPDFWritable) this;
				ibex4.interfaces.IPDFWriter w = writable.getWriter();
				if (w != null)
				{
					w.write(adapter, stack, tstack, this, add_objects, pass_type);
					return;
				}
			}
			Logger.getLogger().warning("no writer found for object of class " + 
				GetType().Name);
		}

		public long getObjectNumber()
		{
			return _objectNumber;
		}

		///<summary>Marks a disposed object: its number turns negative, so it no longer matches
		///any live object.</summary>
		public void negateObjectNumber()
		{
			_objectNumber = -_objectNumber;
		}

		public long getObjectNumberOfParent()
		{
			if (this._parent == null)
			{
				return 0;
			}
			return _parent.getObjectNumber();
		}

		public bool isSameOriginalBlockOrLineset(ObjectWithAttributes other)
		{
			if (other != null)
			{
				if (other._sequence == _sequence)
				{
					return true;
				}
			}
			return false;
		}

		public void setOriginalBlock(ObjectWithAttributes other)
		{
			_sequence = other._sequence;
		}

		public long getOriginalBlockNumber()
		{
			return _sequence;
		}

		public virtual bool prependImpl(ObjectWithAttributes other)
		{
			return false;
		}

		///<summary>append the attributes and areas of the other object onto
		///this object.  For block-level stuff </summary>
		public bool prepend(ObjectWithAttributes other)
		{
			if (other == null)
			{
				return true;
			}
			// Only objects of identical class are merged. A mismatch is logged and reported as
			// failure.
			if (!ClassHelper.sameClass(this, other))
			{
				Logger.getLogger().severe("failed to prepend a " +
					other.GetType().Name +
					" to a " +
					GetType().Name);
				return false;
			}
			bool b = this.prependImpl(other);
			return b;
		}

		public int getBottomOfObjectConsideringRotation()
		{
			// When the object is horizontal, the bottom is y minus its height. When it is rotated,
			// its width lies along y. y decreases downwards in this calculation.
			if (OrientationHelper.isHorizontal(this))
			{
				return y - this.allocation_block_progression_dimension;
			}
			return y - this.allocation_inline_progression_dimension;
		}

		public void addMarker(FOMarker marker)
		{
			// The map is created on first use, so getMarkers returns null until a marker is
			// added. Markers are kept per marker-class-name, in document order.
			if (_markers == null)
			{
				_markers = new GenericMap();
			}
			string class_name = marker.get(Ids.MARKER_CLASS_NAME).getString(marker);
			GenericList list = (GenericList)_markers.getObject(class_name);
			if (list == null)
			{
				list = new GenericList();
				_markers.setObject(class_name, list);
			}
			list.push_back(marker);
		}

		public GenericMap getMarkers()
		{
			return _markers;
		}

		public void updateContainedMarkers(int logicalPageNumber)
		{
			if (this._markers == null)
			{
				return;
			}
			foreach (System.Collections.DictionaryEntry entry in _markers)
			{
				foreach (FOMarker m in (GenericList)entry.Value)
				{
					m.updatePlacedPages(logicalPageNumber);
				}
			}
		}

		public NormalFlowReferenceArea getContainingNFRA()
		{
			for (ObjectWithAttributes o = this._parent; o != null; o = o._parent)
			{
				if (o is NormalFlowReferenceArea)
				{
					return (NormalFlowReferenceArea)o;
				}
			}
			return null;
		}

		///<summary>The change-bar generation in force when this object was read; -1 when
		///there was no rendering context.</summary>
		public int getChangeBarPrevailingGeneration()
		{
			return _change_bar_generation;
		}

		public bool getHasHeightProperty()
		{
			return hasHeightPropertyConsideringRotation();
		}

		public bool hasHeightPropertyConsideringRotation()
		{
			// With rotation of 90 or 270, height corresponds to width. A non-auto optimum
			// progression dimension also counts as a set height.
			if (OrientationHelper.isHorizontal(this))
			{
				/* no orientation problem */

				// has block-progression-dimension
				if (this.getHasProperty(Ids.BLOCK_PROGRESSION_DIMENSION))
				{
					Property bpd =
						this.get(Ids.BLOCK_PROGRESSION_DIMENSION);
					// not auto - and we're sure that we've got the absolute one!
					if (!bpd.get(Ids.OPTIMUM).getIsAuto(this))
					{
						return true;
					}
				}
			}
			else
			{ // rotated by 90 or 270 degrees (or more specifically not 0 || 180)
				/* height is width */

				// has inline-progression-dimension
				if (this.getHasProperty(Ids.INLINE_PROGRESSION_DIMENSION))
				{
					Property ipd =
						this.get(Ids.INLINE_PROGRESSION_DIMENSION);
					// not auto - and we're sure that we've got the absolute one!
					if (!ipd.get(Ids.OPTIMUM).getIsAuto(this))
					{
						return true;
					}
				}
			}
			return false;
		}

		///<summary>per spec 5.7.4</summary>
		public break_type getColumnBreakBefore()
		{
			// Column breaks follow the same split rule as page breaks. Only "column" is recognised
			// here.
			if (getHasBeenSplit())
			{
				if (!getIsLeadingPart())
				{ // 5.7.4 (f)
					return break_type.none;
				}
			}
			Property r1 = get(Ids.BREAK_BEFORE);
			string t = r1.getString(this);
			if ("column".Equals(t))
			{
				return break_type.column;
			}
			return break_type.none;
		}

		///<summary>per spec 5.7.4</summary>
		public break_type getColumnBreakAfter()
		{
			if (getHasBeenSplit())
			{
				if (!getIsTrailingPart())
				{ // 4.2.7(d)
					return break_type.none;
				}
			}
			Property r2 = get(Ids.BREAK_AFTER);
			string t = r2.getString(this);
			if ("column".Equals(t))
			{
				return break_type.column;
			}
			return break_type.none;
		}
				
		public bool isSpanAll()
		{
			if (!getHasProperty(Ids.SPAN))
			{
				return false;
			}
			string x = get(Ids.SPAN).getString(this);
			if ("all".Equals(x))
			{
				return true;
			}
			return false;
		}

		public int getBackgroundColorPriority()
		{
			return z_index;
		}

		public int getBackgroundImagePriority()
		{
			return z_index + 1;
		}

		/// <summary>
		/// Borders get +200, so they paint above content of several nesting levels deeper, whose
		/// base rises only by 5 per level.
		/// </summary>
		public int getBorderPriority()
		{
			return z_index + 200;
		}

		public int getTextPriority()
		{
			return z_index + 3;
		}

		public ObjectWithAttributes getCloneOf()
		{
			return _cloneOf;
		}

		public void setXMLLocation(int line, int pos)
		{
            _location_line = line;
            _location_pos = pos;
		}

        public int getLocationLine()
        {
            return _location_line;
        }

		/// <summary>
		/// Inheritable values from every ancestor are copied into this object, nearest ancestor
		/// winning, so later lookups work without walking up. _parent itself is left as it was.
		/// </summary>
		public void disconnectFromParent()
		{
			GenericList sources = new GenericList();
			ObjectWithAttributes p = getParent();
			while (p != null)
			{
				sources.push_back(p);
				p = p.getParent();
			}
			copyInheritedObjectsFrom(sources);
			p = null;
		}

		public virtual bool getCanContainBlockLevelChildren()
		{
			return false;
		}

		public virtual bool getCanContainInlineLevelChildren()
		{
			return false;
		}

		///<summary>Whether text read from the document is kept in this object.</summary>
		public virtual bool getAllowsText()
		{
			return false;
		}

		///<summary>Whether a break-after on the given child moves up to this object. Only
		///containers that know their last child say yes.</summary>
		public virtual bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child)
		{
			return false;
		}

		public virtual int getIndentStart_CachedValue()
		{
			return getIndentStart();
		}

		public virtual int getIndentEnd_CachedValue()
		{
			return getIndentEnd();
		}

		///<summary>Borders of this object alone, as segments in the given list.</summary>
		public virtual void getBordersOnly(RenderingContext rc, AreaStack stack, SegmentListWrapper seg_list_holder)
		{
			if (!getHasAnyBorders())
			{
				return;
			}
			BorderCreator bc = BorderCreatorFactory.create(rc, this, seg_list_holder);
			bc.createBorders(rc, stack, this, 0, 0, 0);
		}

		///<summary>Background of this object alone; background images go in the list.</summary>
		public virtual void getBackgroundOnly(RenderingContext rc, TransformationStack tstack, SegmentListWrapper segment_list_holder, GenericList background_image_list)
		{
			BackgroundCreator bc = new BackgroundCreator(rc, this, segment_list_holder, background_image_list);
			bc.createBackground(rc, tstack, this, 0, 0);
		}

		public bool getHasAnyBorders()
		{
			return _borders != null && _borders.getHasAnyNonZero();
		}

		public ObjectWithAttributes clearBorders()
		{
			if (_borders != null)
			{
				_borders.setBordersWidthsToZero();
			}
			return this;
		}

		///<summary>Empties one property slot, so the value comes from the parent or the
		///default again.</summary>
		public ObjectWithAttributes setPropertyToNull(short id)
		{
			_properties[id] = null;
			return this;
		}

		public bool getRTL()
		{
			return "rl-tb".Equals(get(Ids.WRITING_MODE).getString(this));
		}

		public int getXMLLocationLine()
		{
			return _location_line;
		}

		public int getXMLLocationPos()
		{
			return _location_pos;
		}

		public ePart getPart()
		{
			return _part;
		}

		///<summary>True for an object that was not split, or for the first part of one.</summary>
		public bool getIsFirst()
		{
			return getHasNotBeenSplit() || getIsLeadingPart();
		}

		///<summary>True for an object that was not split, or for the last part of one.</summary>
		public bool getIsLastPart()
		{
			return getHasNotBeenSplit() || getIsTrailingPart();
		}

		///<summary>Copies colours and the inline sizes always (an inline container's block aspect
		///takes its width so), the block sizes when set_size is true and the position offsets when
		///set_position is true.</summary>
		public ObjectWithAttributes setAreaFieldsAndColorsFrom(ObjectWithAttributes other, bool set_size, bool set_position)
		{
			if (other == null)
			{
				return this;
			}
			this.background_color = other.background_color;
			this.traits.color = other.traits.color;
			this.allocation_inline_progression_dimension = other.allocation_inline_progression_dimension;
			this.content_inline_progression_dimension = other.content_inline_progression_dimension;
			if (set_size)
			{
				this.allocation_block_progression_dimension = other.allocation_block_progression_dimension;
				this.content_block_progression_dimension = other.content_block_progression_dimension;
			}
			if (set_position)
			{
				this.allocation_offset_left_edge = other.allocation_offset_left_edge;
				this.allocation_offset_top_edge = other.allocation_offset_top_edge;
				this.content_offset_left_edge = other.content_offset_left_edge;
				this.content_offset_top_edge = other.content_offset_top_edge;
				this.content_origin_offset_x = other.content_origin_offset_x;
				this.content_origin_offset_y = other.content_origin_offset_y;
				this.content_rotation_ccw_degrees = other.content_rotation_ccw_degrees;
				this.x = other.x;
				this.y = other.y;
				this.content_x = other.content_x;
				this.content_y = other.content_y;
			}
			return this;
		}

		private ePositionedByUser _positioned_by_user = ePositionedByUser.dunno;

		///<summary>absolute-position absolute or fixed takes the object out of the normal
		///flow. Worked out once and kept.</summary>
		public ePositionedByUser getAbsolutelyPositioned()
		{
			if (_positioned_by_user == ePositionedByUser.dunno)
			{
				string ap = get(Ids.ABSOLUTE_POSITION).getString(this);
				if ("absolute".Equals(ap) || "fixed".Equals(ap))
				{
					_positioned_by_user = ePositionedByUser.yes_absolutely;
				}
				else
				{
					_positioned_by_user = ePositionedByUser.no;
				}
			}
			return _positioned_by_user;
		}

		public bool getIsAbsolutelyPositioned()
		{
			return getAbsolutelyPositioned() == ePositionedByUser.yes_absolutely;
		}

		private bool _permit_invalid_hierarchy = false;

		///<summary>Lets an object take a parent that the FO tree would not allow, such as a
		///leader moved into a line.</summary>
		public ObjectWithAttributes setPermitInvalidHierarchy(bool value)
		{
			_permit_invalid_hierarchy = value;
			return this;
		}

		public bool getPermitInvalidHierarchy()
		{
			return _permit_invalid_hierarchy;
		}

		private bool _completely_loaded = false;

		///<summary>Set once the end of the element has been read, so all children are known.</summary>
		public void setCompletelyLoaded(bool value)
		{
			_completely_loaded = value;
		}

		public bool getCompletelyLoaded()
		{
			return _completely_loaded;
		}

		public void setBPDLocked(bool value)
		{
			bpd_locked = value;
		}

		public bool getBPDLocked()
		{
			return bpd_locked;
		}

		public PropertyMap getProperties()
		{
			return _properties;
		}

		///<summary>The map is shared, not copied.</summary>
		public void setProperties(PropertyMap properties)
		{
			_properties = properties;
		}

		///<summary>Whether the given property object is one of this object's own.</summary>
		public bool getHasThisInstanceOfAProperty(Property p)
		{
			foreach (Property q in _properties.Values)
			{
				if (q != null && ReferenceEquals(q, p))
				{
					return true;
				}
			}
			return false;
		}

		public ObjectWithAttributes setProperty(short id, string value)
		{
			createProperty(_rc, id, value);
			return this;
		}

		public ObjectWithAttributes setProperty(short id, Property property)
		{
			addProperty(id, property);
			return this;
		}

		public ObjectWithAttributes setProperty(string name, string value)
		{
			createProperty(_rc, name, value);
			return this;
		}

		public int getWidows()
		{
			return get(Ids.WIDOWS).getInteger(this);
		}

		public int getOrphans()
		{
			return get(Ids.ORPHANS).getInteger(this);
		}

		///<summary>auto gives 0, always gives Strengths.ALWAYS, otherwise the integer value.</summary>
		private int getKeepStrength(short keep_id, short component_id)
		{
			Property p = get(keep_id).get(component_id);
			if (p == null || p.getIsAuto(this))
			{
				return Strengths.AUTO;
			}
			if ("always".Equals(p.getString(this)))
			{
				return Strengths.ALWAYS;
			}
			return p.getInteger(this);
		}

		///<summary>A part that is followed by another part of the same object keeps nothing
		///with the next object.</summary>
		public int getKeepWithNextStrength()
		{
			if (getHasBeenSplit() && !getIsTrailingPart())
			{
				return 0;
			}
			return Math.Max(getKeepStrength(Ids.KEEP_WITH_NEXT, Ids.WITHIN_PAGE), getKeepStrength(Ids.KEEP_WITH_NEXT, Ids.WITHIN_COLUMN));
		}

		public int getKeepWithPrevStrength()
		{
			if (getHasBeenSplit() && !getIsLeadingPart())
			{
				return 0;
			}
			return Math.Max(getKeepStrength(Ids.KEEP_WITH_PREVIOUS, Ids.WITHIN_PAGE), getKeepStrength(Ids.KEEP_WITH_PREVIOUS, Ids.WITHIN_COLUMN));
		}

		public int getKeepWithNextStrengthWithinLine()
		{
			return getKeepStrength(Ids.KEEP_WITH_NEXT, Ids.WITHIN_LINE);
		}

		public int getKeepWithPrevStrengthWithinLine()
		{
			return getKeepStrength(Ids.KEEP_WITH_PREVIOUS, Ids.WITHIN_LINE);
		}

		public bool getKeepWithNextOnPageOrColumn()
		{
			return getHasKeepWithNextWithinPageOrColumn();
		}

		public bool getHasKeepWithPrevWithinPageOrColumn()
		{
			return getKeepWithPrevStrength() != 0;
		}

		public bool getHasKeepWithPrevWithinPage()
		{
			if (getHasBeenSplit() && !getIsLeadingPart())
			{
				return false;
			}
			return getKeepStrength(Ids.KEEP_WITH_PREVIOUS, Ids.WITHIN_PAGE) != 0;
		}

		public bool getKeepWithPrevWithinColumn()
		{
			if (getHasBeenSplit() && !getIsLeadingPart())
			{
				return false;
			}
			return getKeepStrength(Ids.KEEP_WITH_PREVIOUS, Ids.WITHIN_COLUMN) != 0;
		}

		///<summary>A page break wins over a column break.</summary>
		public break_type getPageOrColumnBreakBefore()
		{
			break_type b = getPageBreakBefore();
			if (b == break_type.none)
			{
				b = getColumnBreakBefore();
			}
			return b;
		}

		public break_type getPageOrColumnBreakAfter()
		{
			if (getPageBreakAfter())
			{
				return break_type.page_after;
			}
			return getColumnBreakAfter();
		}

		///<summary>The side floats placed in this reference area.</summary>
		public GenericList getFloatsDescendantFromThisRefArea()
		{
			return _floats_contained_in_this_ref_area;
		}

		///<summary>False when the float is already registered here.</summary>
		public bool addFloatToReferenceArea(ObjectWithAttributes flot)
		{
			if (_floats_contained_in_this_ref_area == null)
			{
				_floats_contained_in_this_ref_area = new GenericList();
			}
			if (_floats_contained_in_this_ref_area.contains(flot))
			{
				return false;
			}
			_floats_contained_in_this_ref_area.push_back(flot);
			return true;
		}

		public void clear_floats_contained_in_this_ref_area()
		{
			_floats_contained_in_this_ref_area = null;
		}

		///<summary>The lowest bottom edge, inside this reference area, of the floats on the given
		///side (start, end, inside or outside). 0 when there are none.</summary>
		public int getBottomOfLowestFloat(RenderingContext rc, string side)
		{
			int bottom = 0;
			if (_floats_contained_in_this_ref_area == null)
			{
				return bottom;
			}
			foreach (ObjectWithAttributes o in _floats_contained_in_this_ref_area)
			{
				FOFloatBase f = o as FOFloatBase;
				if (f == null)
				{
					continue;
				}
				bool on_side = false;
				if ("start".Equals(side))
				{
					on_side = f.getIsStartFloat();
				}
				else if ("end".Equals(side))
				{
					on_side = f.getIsEndFloat();
				}
				else if ("inside".Equals(side))
				{
					on_side = f.getIsInsideFloat();
				}
				else if ("outside".Equals(side))
				{
					on_side = f.getIsOutsideFloat();
				}
				if (on_side)
				{
					bottom = Math.Max(bottom, f.allocation_offset_top_edge + f.allocation_block_progression_dimension);
				}
			}
			return bottom;
		}

		///<summary>Offset of this object's allocation rectangle from the content rectangle of the
		///nearest enclosing object of the given type. The enclosing objects are taken from the
		///stack when there is one, otherwise from the parents. Rotation is not applied.</summary>
		private int getCumulativeOffsetFrom(AreaStack stack, System.Type container_type, bool vertical)
		{
			int offset = vertical ? allocation_offset_top_edge : allocation_offset_left_edge;
			if (stack != null)
			{
				GenericList areas = stack.getImplStackCopy();
				// An area whose parent is itself of the container type (a float placed on an
				// earlier page keeps that page's reference area) counts from that parent alone.
				int start = container_type.IsInstanceOfType(_parent) ? -1 : areas.size() - 1;
				for (int i = areas.size() - 1; i >= 0; i--)
				{
					if (ReferenceEquals(areas.getAt(i), this))
					{
						start = i - 1;
						break;
					}
					// An area that is not on the stack, such as a placed float, counts from its
					// parent rather than from the top of the stack.
					if (ReferenceEquals(areas.getAt(i), _parent))
					{
						start = i;
						break;
					}
				}
				for (int i = start; i >= 0; i--)
				{
					ObjectWithAttributes o = (ObjectWithAttributes)areas.getAt(i);
					if (container_type.IsInstanceOfType(o))
					{
						break;
					}
					offset += vertical ? o.allocation_offset_top_edge + o.content_offset_top_edge
						: o.allocation_offset_left_edge + o.content_offset_left_edge;
				}
				return offset;
			}
			for (ObjectWithAttributes o = getParent(); o != null && !container_type.IsInstanceOfType(o); o = o.getParent())
			{
				offset += vertical ? o.allocation_offset_top_edge + o.content_offset_top_edge
					: o.allocation_offset_left_edge + o.content_offset_left_edge;
			}
			return offset;
		}

		public int getCumulativeOffsetFromReferenceAreaH(AreaStack stack)
		{
			return getCumulativeOffsetFrom(stack, typeof(AReferenceArea), false);
		}

		public int getCumulativeOffsetFromReferenceAreaV(AreaStack stack)
		{
			return getCumulativeOffsetFrom(stack, typeof(AReferenceArea), true);
		}

		public int getCumulativeOffsetFromRegionH(AreaStack stack)
		{
			return getCumulativeOffsetFrom(stack, typeof(FORegion), false);
		}

		public int getCumulativeOffsetFromRegionV(AreaStack stack)
		{
			return getCumulativeOffsetFrom(stack, typeof(FORegion), true);
		}

		public int getCumulativeOffsetFromNFRA_V(AreaStack stack)
		{
			return getCumulativeOffsetFrom(stack, typeof(NormalFlowReferenceArea), true);
		}

		public int getCumulativeOffsetFromTableBody(AreaStack stack)
		{
			return getCumulativeOffsetFrom(stack, typeof(FOTableBody), true);
		}

		///<summary>Reference orientation of this object in degrees (0, 90, 180 or 270) relative to
		///its parent, from the orientations worked out by calcTraits. calcTraits adds the parent's
		///orientation in, and the parent's transform already turns this object's content by it.</summary>
		public int getRotationDegreesChecked()
		{
			int degrees = OrientationHelper.translate(traits_orientation);
			if (_parent != null)
			{
				degrees -= OrientationHelper.translate(_parent.traits_orientation);
			}
			return ((degrees % 360) + 360) % 360;
		}

		///<summary>The rotation of this object's content relative to its region, adding the
		///reference orientations of the reference areas in between.</summary>
		public int getCumulativeRotationDegreesFromRegion()
		{
			int degrees = 0;
			for (ObjectWithAttributes o = this; o != null && !(o is FORegion); o = o.getParent())
			{
				if (o is AReferenceArea)
				{
					degrees += (int)o.content_rotation_ccw_degrees;
				}
			}
			return ((degrees % 360) + 360) % 360;
		}

		public int getBordersAndPaddingBlockProgressionDimension()
		{
			return getBorderAndPaddingBlock();
		}

		///<summary>The class of the formatting object, see XSLClass.</summary>
		public string xsl_class = XSLClass.UNDEFINED;

		///<summary>The keep-with-next of an inline applies where the inline ends, so its last
		///child takes it over.</summary>
		public void setKeepOnLastChildOfInline(ObjectWithAttributes inline)
		{
			Property p = inline.internalGet(Ids.KEEP_WITH_NEXT);
			if (p != null)
			{
				addProperty(Ids.KEEP_WITH_NEXT, p);
			}
		}

		///<summary>Width of the after border before collapsing, 0 when a split removed it.</summary>
		public int getHeightOfRetainedBottomBorderUncollapsed()
		{
			if (getIsLeadingPart() && !getRetainAfterBorderOnSplit())
			{
				return 0;
			}
			if (_borders == null)
			{
				return 0;
			}
			return _borders.getMaxBorderWidthAfterUncollapsed();
		}

		///<summary>Only block-level objects that lay children out side by side say yes.</summary>
		public virtual bool getHasMoreThanOneBlockHorizontally()
		{
			return false;
		}

		///<summary>The ancestors from the region down to the parent of this object.</summary>
		public GenericList getParentsToRegion()
		{
			GenericList parents = new GenericList();
			for (ObjectWithAttributes o = this._parent; o != null; o = o._parent)
			{
				parents.push_front(o);
				if (o is FORegion)
				{
					break;
				}
			}
			return parents;
		}

		///<summary>Takes over the inherited properties of the ancestors up to and including the
		///flow, nearest first, for an object that is laid out away from them (a footnote).</summary>
		public void appendInheritedAttributesUpToFlow()
		{
			GenericList sources = new GenericList();
			for (ObjectWithAttributes o = this._parent; o != null; o = o._parent)
			{
				sources.push_back(o);
				if (o is AbstractFlowOrStaticContent)
				{
					break;
				}
			}
			copyInheritedObjectsFrom(sources);
		}

		public BlockLevelNode getContainingBlockLevelNode()
		{
			for (ObjectWithAttributes o = this._parent; o != null; o = o._parent)
			{
				if (o is BlockLevelNode)
				{
					return (BlockLevelNode)o;
				}
			}
			return null;
		}

		///<summary>Whether the vertical extents of this object and the other overlap, both
		///measured in their containing reference area. An area not sized yet (a new line) still
		///covers its top.</summary>
		public bool getOverlapsVertically(AreaStack stack, ObjectWithAttributes other)
		{
			int top = getCumulativeOffsetFromReferenceAreaV(stack);
			int other_top = other.getCumulativeOffsetFromReferenceAreaV(stack);
			return top < other_top + Math.Max(1, other.allocation_block_progression_dimension)
				&& other_top < top + Math.Max(1, allocation_block_progression_dimension);
		}

		public bool getRetainStartBorderOnSplit()
		{
			BorderWidthLengthConditionalProperty p =
				(BorderWidthLengthConditionalProperty)this.get(Ids.BORDER_START_WIDTH, Ids.BORDER_START_WIDTH);
			return p.getRetain();
		}

		public bool getRetainEndBorderOnSplit()
		{
			BorderWidthLengthConditionalProperty p =
				(BorderWidthLengthConditionalProperty)this.get(Ids.BORDER_END_WIDTH, Ids.BORDER_END_WIDTH);
			return p.getRetain();
		}

		///<summary>The optimum of a length-range property, in millipoints.</summary>
		public int getOpt(short id)
		{
			return get(id).get(Ids.OPTIMUM).getMps(this);
		}

		///<summary>Takes over the markers of another object (a part split off from this one).</summary>
		public void moveMarkersFrom(ObjectWithAttributes source)
		{
			if (source == null || source._markers == null)
			{
				return;
			}
			foreach (System.Collections.DictionaryEntry entry in source._markers)
			{
				foreach (FOMarker m in (GenericList)entry.Value)
				{
					addMarker(m);
				}
			}
			source._markers = null;
		}

		///<summary>Whether this object sets its own block-progression-dimension.</summary>
		public bool getHasBPDProperty()
		{
			return getHasProperty(Ids.BLOCK_PROGRESSION_DIMENSION);
		}

		///<summary>The nearest enclosing list block, whose indents the list functions of the
		///property being parsed refer to: the list block around the object that specified the
		///property, so an inherited start-indent="body-start()" keeps the value of its list.</summary>
		public ObjectWithAttributes getContainingListBlock(Property being_parsed)
		{
			ObjectWithAttributes from = this;
			for (ObjectWithAttributes o = this; being_parsed != null && o != null; o = o._parent)
			{
				if (ReferenceEquals(o._properties[being_parsed.getId()], being_parsed))
				{
					from = o;
					break;
				}
			}
			for (ObjectWithAttributes o = from._parent; o != null; o = o._parent)
			{
				if (o is FOListBlock)
				{
					return o;
				}
			}
			return null;
		}

		private bool _disconnected_from_parents = false;

		///<summary>Marks a helper object that only borrows a parent for resolving values and is
		///not part of the tree.</summary>
		public ObjectWithAttributes setDisconnectedFromParents(bool value)
		{
			_disconnected_from_parents = value;
			return this;
		}

		public bool getDisconnectedFromParents()
		{
			return _disconnected_from_parents;
		}

		///<summary>Whether a point, in this object's content coordinates (y downwards), lies in
		///its content rectangle.</summary>
		public bool containsPoint(XY pt)
		{
			return pt.ax >= 0 && pt.ax <= content_inline_progression_dimension
				&& pt.ay >= 0 && pt.ay <= content_block_progression_dimension;
		}

		///<summary>Translation from this object's origin to the content rectangle of its
		///region, with y upwards as in the PDF output.</summary>
		public ibex4.destinations.pdf.Transform getTransformToContainingRegion()
		{
			return new ibex4.destinations.pdf.Transform(1, 0, 0, 1,
				getCumulativeOffsetFromRegionH(null), -getCumulativeOffsetFromRegionV(null));
		}

		public ibex4.destinations.pdf.Transform getTransformToContainingMainReferenceArea()
		{
			return new ibex4.destinations.pdf.Transform(1, 0, 0, 1,
				getCumulativeOffsetFrom(null, typeof(MainReferenceArea), false),
				-getCumulativeOffsetFrom(null, typeof(MainReferenceArea), true));
		}

		///<summary>Whether this object's reference orientation is one of the two given angles.</summary>
		public bool getRotationDegrees(int degrees1, int degrees2)
		{
			int degrees = getRotationDegreesChecked();
			return degrees == degrees1 || degrees == degrees2;
		}

		public bool getHasBackgroundColorOrImage()
		{
			if (background_color != null && !background_color.getIsTransparent())
			{
				return true;
			}
			return getHasProperty(Ids.BACKGROUND_IMAGE);
		}

		///<summary>The page this object has been laid out on, or null.</summary>
		public LogicalPage getContainingPage()
		{
			for (ObjectWithAttributes o = this; o != null; o = o._parent)
			{
				if (o is LogicalPage)
				{
					return (LogicalPage)o;
				}
			}
			return null;
		}

		public ObjectWithAttributes setBordersWidthsToZero()
		{
			if (_borders != null)
			{
				_borders.setBordersWidthsToZero();
			}
			return this;
		}

		///<summary>The foreground colour trait, under the name the writers use.</summary>
		public ibex4.color.FOColour foreground_color
		{
			get { return traits.color; }
			set { traits.color = value; }
		}

		///<summary>Own reference-orientation in degrees, 0 to 270.</summary>
		public int getReferenceOrientation()
		{
			int degrees = get(Ids.REFERENCE_ORIENTATION).getInteger(this);
			return ((degrees % 360) + 360) % 360;
		}

		public int getHeightOfBottomBorderUncollapsed()
		{
			return _borders == null ? 0 : _borders.getMaxBorderWidthAfterUncollapsed();
		}

		public int getHeightOfTopBorderUncollapsed()
		{
			return _borders == null ? 0 : _borders.getMaxBorderWidthBeforeUncollapsed();
		}

		///<summary>Which object's border won the end side when borders were collapsed.</summary>
		public border_collapsed_from getBorderEndFrom()
		{
			return _borders.from_end;
		}

		///<summary>Sets one side of the border segment for the given spanned column (a cell
		///spanning columns keeps one segment per column).</summary>
		public void setBorder(border_side which, border_style style, int width, ibex4.color.FOColour color, int column_offset, bool rtl)
		{
			_bordersResolved = true;
			Borders b = _borders;
			while (b.column_offset != column_offset && b.next != null)
			{
				b = b.next;
			}
			if (b.column_offset != column_offset)
			{
				b.next = new Borders();
				b = b.next;
				b.column_offset = column_offset;
			}
			if (style == border_style.none || style == border_style.hidden)
			{
				width = 0;
			}
			switch (which)
			{
				case border_side.top:
					b.style_top = style;
					b.width_top = width;
					b.color_top = color;
					break;
				case border_side.bottom:
					b.style_bottom = style;
					b.width_bottom = width;
					b.color_bottom = color;
					break;
				case border_side.left:
					b.style_left = style;
					b.width_left = width;
					b.color_left = color;
					if (rtl) b.width_end = width; else b.width_start = width;
					break;
				case border_side.right:
					b.style_right = style;
					b.width_right = width;
					b.color_right = color;
					if (rtl) b.width_start = width; else b.width_end = width;
					break;
			}
		}
	}
}
