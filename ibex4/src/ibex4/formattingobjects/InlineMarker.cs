/*
 * Models zero-width inline nodes that mark the start of an FOInline's content. Each one records
 * its owner, the owner's inline id, z-index and whether the start and end borders are retained. A
 * retain flag is set when a subclass forces it. Otherwise it is set when the owner has property 40
 * or 43 and that property's sub-value 283 is specified as exactly "retain". InlineStartMarker
 * always keeps its start border, copies the owner's attributes when property 215 or 224 is
 * present, and takes its width from start padding plus the owner's start border.
 */
using System;
using Fraction = ibex4.layout.Fraction;

namespace ibex4.formattingobjects
{
	using ibex4.interfaces;
	using ibex4.visitors;
	using GenericIterator = ibex4.collections.GenericIterator;

	using GenericList = ibex4.collections.GenericList;

	using GenericMap = ibex4.collections.GenericMap;

	using AreaStack = ibex4.collections.AreaStack;

	using GenericStack = ibex4.collections.GenericStack;

	using ibex4;

	using ibex4.layout;
	using ibex4.regions;
	using ibex4.utils;
	using ibex4.utils.borderresolvers;
	using QName = ibex4.utils.QName;

	using ibex4.destinations.pdf.writers;
	using ibex4.destinations.pdf;
	using ibex4.renderer;


	internal abstract class InlineMarker : InlineLevelNode
	{

		protected bool _retain_start_border;

		protected bool _retain_end_border;

		/// <summary>
		/// Starts as the owner's inline id and can be overwritten through setParentInlineId.
		/// </summary>
		private long _parent_inline_id;

		protected FOInline _owner;

		public InlineMarker(RenderingContext rc, FOInline owner) : base(rc)
		{
			_owner = owner;
			if (owner != null)
			{
				_parent_inline_id = owner.getInlineId();
			}
			z_index = owner.z_index;
			if (getAlwaysRetainStartBorder())
			{
				_retain_start_border = true;
			}
			else if (_owner != null)
			{
				// The comparison is ordinal and case-sensitive, so only the exact string "retain"
				// sets the flag.
				if (_owner.getHasProperty(40))
				{
					String val = _owner.get((short) 40).get(283).getSpecifiedWithUnits();
					if ("retain".Equals(val))
					{
						_retain_start_border = true;
					}
				}
			}

			if (getAlwaysRetainEndBorder())
			{
				_retain_end_border = true;
			}
			else if (_owner != null)
			{
				if (_owner.getHasProperty(43))
				{
					String val = _owner.get((short) 43).get(283).getSpecifiedWithUnits();
					if ("retain".Equals(val))
					{
						_retain_end_border = true;
					}
				}
			}

		}


		/// <summary>
		/// Overriding either method to return true forces retention without reading the owner's
		/// properties.
		/// </summary>
		protected virtual bool getAlwaysRetainStartBorder()
		{
			return false;
		}

		protected virtual bool getAlwaysRetainEndBorder()
		{
			return false;
		}

		public bool getRetainStartBorder()
		{
			return _retain_start_border;
		}

		public bool getRetainEndBorder()
		{
			return _retain_end_border;
		}

		public void setParentInlineId(long id)
		{
			_parent_inline_id = id;
		}

		public long getParentInlineId()
		{
			return _parent_inline_id;
		}

		public override void accept(IVisitor visitor)
		{
			visitor.visit(this);
		}

	}

	internal class InlineStartMarker : InlineMarker, IPDFWritable
	{

		public InlineStartMarker(RenderingContext rc, FOInline owner) : base(rc, owner)
		{

			// Attributes are copied from the owner only when it has property 215 or 224.
			if (owner.getHasProperty(215) || owner.getHasProperty(224))
			{
				appendAttributesFrom(owner);
			}

		}

		protected override bool getAlwaysRetainStartBorder()
		{
			return true;
		}

		public override bool getMakesMarks()
		{
			// Produces marks only when the node has at least one border.
			return getHasAnyBorders();
		}

		/// <summary>
		/// For example, padding 2000 and an owner start border of 500 give a width of 2500. The
		/// content width always equals the allocation width.
		/// </summary>
		public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
		{
			allocation_inline_progression_dimension = padding_start;
			if (_retain_start_border)
			{
				allocation_inline_progression_dimension += _owner.getBorderStartWidth();
			}
			content_inline_progression_dimension = allocation_inline_progression_dimension;
		}

		public virtual IPDFWriter getWriter()
		{
			return WriterFactory.inlineStartMarkerWriter;
		}

	}
}
