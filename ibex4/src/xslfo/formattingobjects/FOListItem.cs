using System;
using xslfo.layout;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;
using xslfo.collections;
using xslfo.constants;
using xslfo.logical;
using xslfo.interfaces;
using xslfo.contrib.elementzoomer;
using torbera;
using torbera.interfaces;
using xslfo.contrib.hyphen;

namespace xslfo.formattingobjects
{
	/**
		 * The fo:list-item formatting object represents an element in a 
		 * list created by the fo:list-block (see 6.8.2) formatting object.

		 <!ELEMENT fo:list-item (%block-mix;)* >
		 <!ATTLIST fo:list-item %common-accessibility-atts;
		 %border-padding-background-props;
		 %block-properties;
		 xml:lang CDATA #IMPLIED
		 >
		 
		 
		 %border-padding-background-props;
		 These are the properties defined in the XSL formatting properties specification
		 under the heading "Common Border, Padding, and Background Properties":
		 border-after-color
		 border-after-precedence
		 border-after-style
		 border-after-width
		 border-before-color
		 border-before-precedence
		 border-before-style border-before-width
		 border-bottom-color border-bottom-style border-bottom-width
		 border-end-color border-end-precedence border-end-style border-end-width
		 border-start-color border-start-precedence
		 border-start-style border-start-width
		 border-top-color border-top-style
		 border-top-width background-attachment
		 background-color background-image
		 background-position-horizontal
		 background-position-vertical
		 background-repeat padding-after
		 padding-before padding-bottom
		 padding-end padding-start
		 padding-top 
		 
		 %block-properties;
		 These are the properties defined in the XSL formatting properties specification
		 under the heading "Block Properties":
		 break-after break-before
		 space-after space-before
		 span id
		 %accessibility-atts;
		 This is the set of accessibility
		 attributes: 
		 id CDATA #IMPLIED
		 role CDATA #IMPLIED
		 source-document CDATA #IMPLIED
		 More about these attributes can be found in
		 the chapter Formatting Structured Information 
		 */


	internal class FOListItem : FOBlock, ICloneable,IPDFWritable,IVisitable
	{

		private FOListItemLabel _label;
		private FOListItemBody _body;

		public FOListItem(RenderingContext rc) : base(rc)
		{
		}

		public override object Clone()
		{
			FOListItem fli = (FOListItem) base.Clone();
			//-------------------------------------------------------
			// clone _label and _body FOBlocks if they have been set
			//
			if (_label != null)
			{
				fli._label = (FOListItemLabel) _label.Clone();
			}

			if (_body != null)
			{
				fli._body = (FOListItemBody) _body.Clone();
			}

			return fli;
		}

		public void setLabel(FOListItemLabel l)
		{
			_label = l;
			_label.setParent(this);
		}

		public FOListItemLabel getLabel()
		{
			return _label;
		}

		public void setBody(FOListItemBody b)
		{
			_body = b;
			_body.setParent(this);
		}

		public FOListItemBody getBody()
		{
			return _body;
		}

		public override void dumpPosition()
		{
			if (_label != null)
			{
				_label.dumpPosition();
			}

			if (_body != null)
			{
				_body.dumpPosition();
			}
		}

		public override bool isReferenceArea()
		{
			return false;
		}



		//7.20.19

		public override FOBlock getAreaImpl(GetAreaContext context)
		{
			FOListItem li = new FOListItem(_r);
			li.initialiseHead(this);

			// An item with a break-before starts in the current space only at the top of a page;
			// elsewhere null sends it whole to the next page.
			ePageBreak pbb = getPageBreakBefore();
			if (PageBreakHelper.causesBreak(pbb) && !context.atTopOfPage)
			{
				return null;
			}

			int availableBPD = context.mps - context.padding;


			FOListItemLabel label = null;
			if (_label != null)
			{
				GetAreaContext childget = new GetAreaContext(context);
				childget.mps = availableBPD;
				// The label and body each get the full available depth, since they sit side by
				// side rather than stacked.
				label = (FOListItemLabel) _label.getArea(childget);
				if (label == null)
				{
					return null;
				}
				li.setLabel(label);
			}

			if (_body != null)
			{
				GetAreaContext childget = new GetAreaContext(context);
				childget.mps = availableBPD;

				FOListItemBody body = (FOListItemBody) _body.getArea(childget);
				// If the body will not fit, the label's already taken content is put back in order
				// so the whole item can be retried on the next page.
				if (body == null)
				{
					if (_label != null && label != null)
					{
						GenericList kids = label.getChildren();
						if (kids != null)
						{
							for (int i = kids.Count - 1; i >= 0; i--)
							{
								_label.addFirst((ACompositeChild) kids[i]);
							}
						}
					}
					return null;
				}
				li.setBody(body);
			}

			return li;
		}

		public override void calculateTraitsRecursively(RenderingContext rc, eReferenceOrientation orientationOfParent)
		{
			if (this is AReferenceArea)
			{
				orientationOfParent = calculateRotation(orientationOfParent);
			}

			calcTraits(orientationOfParent);

			if (_label != null)
			{
				_label.calculateTraitsRecursively(rc, orientationOfParent);
			}
			if (_body != null)
			{
				_body.calculateTraitsRecursively(rc, orientationOfParent);
			}
		}

		// 7.19.2
		/// <param name="spacing">the space to be placed between blocks - should be "consumed" </param>
		public override void positionChildBlocks(PositioningContext pc, ObjectWithAttributes controllingReferenceArea, int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
		{
			int offset = 0;

			// The body spacing starts from a clone so that the label's use of the incoming spacing
			// does not change what the body sees.
			Spacing paddingBody = (Spacing) spacing.Clone();

			Spacing spacingLabel = spacing.spawnChild(_label);
			Spacing spacingBody = paddingBody.spawnChild(_body);

			if (_label != null)
			{
				// Label and body are both placed at offset 0 so they start level with each other.
				AbstractRegionLayoutManager.positionChildBlock(pc, traits_orientation, controllingReferenceArea, this, _label, offset, 1);

				_label.positionChildBlocks(pc, controllingReferenceArea, _label.blockProgressionDimensionLimit(), _label.discardOverflow(pc.rc), spacingLabel);
			}

			if (_body != null)
			{
				AbstractRegionLayoutManager.positionChildBlock(pc, traits_orientation, controllingReferenceArea, this, _body, offset, 1);

				_body.positionChildBlocks(pc, controllingReferenceArea, _body.blockProgressionDimensionLimit(), _body.discardOverflow(pc.rc), spacingBody);
			}

			spacing.absorbSpaceAfterFromLastChild(pc.rc, spacingLabel, spacingBody, _label, _body);

			recalcOwnBPD(pc.rc);
		}

		// 7.20.24 inline area children have to be transformed relative
		// to the inline-progression-direction and root block progression
		// dimension as well as being relative to this own
		// block-progression-direction
		//
		public override void offsetChildren(int x, int y)
		{
			if (_label != null)
			{
				_label.offsetObject(x, y);
				_label.offsetChildren(x, y);
			}

			if (_body != null)
			{
				_body.offsetObject(x, y);
				_body.offsetChildren(x, y);
			}
		}

		public override int getEstimatedDepth()
		{
			int labelBPD = 0;
            int bodyBPD = 0;

			if (_body != null)
			{
				bodyBPD = _body.getEstimatedDepth();
			}

			if (_label != null)
			{
				labelBPD = _label.getEstimatedDepth();
			}

			// The estimate uses the larger of label and body depth, as they sit side by side.
			area_estimate = Math.Max(labelBPD , bodyBPD);
			return area_estimate;
		}

		protected override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			GenericList rc = new GenericList();
			if (_label != null)
			{
				rc.Add(_label);
			}
			if (_body != null)
			{
				rc.Add(_body);
			}
			return rc;
		}

		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			// if its height is set and this is its bpd no resizing is allowed
			// or position relative to it - so just place everything then resize
			if (heightIsBPD())
			{
				// XSL-FO 7.14.4 note that this bpd is not additive across children like the others
				int bpdKids = 0;
				if (_body != null)
				{
					bpdKids += _body.area_resolvedSpaceBefore;
					bpdKids += _body.area_blockProgressionDimension;
				}
				int other = 0;
				if (_label != null)
				{
					other += _label.area_resolvedSpaceBefore;
					other += _label.area_blockProgressionDimension;
				}
				area_blockProgressionDimension = amountOfBlockPDBordersAndPadding();
				area_blockProgressionDimension += Math.Max(bpdKids, other);
				setBlockProgressionDimensionIfSpecified(rc);
			}
			else
			{
				//recalculate the width here
				setInlineProgressionDimensionIfSpecified(rc);
			}
		}


		// 7.11.5

		public override void getNestedFootnotes(GenericList here)
		{
			if (_label != null)
			{
				_label.getNestedFootnotes(here);
			}
			if (_body != null)
			{
				_body.getNestedFootnotes(here);
			}
		}

		//7.11.5
		public override void getNestedFootnoteAnchorIds(GenericList here)
		{
			if (_label != null)
			{
				_label.getNestedFootnoteAnchorIds(here);
			}
			if (_body != null)
			{
				_body.getNestedFootnoteAnchorIds(here);
			}
		}
		
		public IPDFWriter getWriter()
		{
			return new xslfo.destinations.pdf.writers.PDFFOListItemWriter();
		}

		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			applyAnyRelativePositioning();
			if (_label != null)
			{
				_label.performPostLayoutExpansionAndAlignment(rc);
			}
			if (_body != null)
			{
				_body.performPostLayoutExpansionAndAlignment(rc);
			}
		}

		public override int getImpliedIPDOfChildren()
		{
			int max = 0;
			int runningIPD = 0;
			if (_label != null)
			{
				runningIPD += _label.getImpliedIPD();
			}
			if (_body != null)
			{
				runningIPD += _body.getImpliedIPD();
			}
			max = Math.Max(max , runningIPD);
			return max;

		}
		
		/// <summary>
		/// other should be the list item element resulting from an overflow split
		///on the parent list or page
		///attempt to merge them by calling children to prepend in reverse
		///order.
		///effectively:
		///total = block1 + block2
		///input = block2
		///block1 should end in identical children to the left of block1.prepend(block2)
		/// </summary>
		public override bool prependImpl(ObjectWithAttributes other)
		{
			FOListItem fob = (FOListItem) other;
			if (fob._label == null && fob._body == null)
			{
				return true;
			}

			// Each half merges on its own: an empty side takes the other's part, otherwise it
			// prepends into its own part.
			if (_label == null)
			{
				//append to nothing
				if(fob._label != null)
				{
					_label = fob._label;
					_label.setParent(this);
				}

			}
			else if (fob._label != null)
			{
				((ObjectWithAttributes) _label).prepend(fob._label);
			}

			if (_body == null)
			{
				//append to nothing
				if(fob._body != null)
				{
					_body = fob._body;
					_body.setParent(this);
				}

			}
			else if (fob._body != null)
			{
				((ObjectWithAttributes) _body).prepend(fob._body);
			}

			return true;
		}

		public override void accept(IVisitor visitor)
		{
			visitor.visit(this);

			if (_label != null)
			{
				_label.accept(visitor);
			}
			if (_body != null)
			{
				_body.accept(visitor);
			}
		}
    }
}
