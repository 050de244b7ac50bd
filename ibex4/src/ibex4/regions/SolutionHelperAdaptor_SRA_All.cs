/*
 * Exposes a SpanReferenceArea to SolutionHelper, which SpanReferenceArea_All uses for vertical
 * partial solutions and splitting. Child queries and removal go straight to the wrapped span.
 * createObjectOfSameClass makes a new SpanReferenceArea_All, and addChildElementToHeadElement
 * appends a NormalFlowReferenceArea to such a head. getClassSpecificSolution wraps the same span
 * in a SpanReferenceAreaSplittingSolution.
 */
using System;
using ibex4.constants;
using ibex4.layout;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.regions;
using ibex4.renderer;

namespace ibex4.regions
{
    class SolutionHelperAdaptor_SRA_All : ibex4.layout.SolutionHelperAdaptor
    {
        private SpanReferenceArea _sra;
        public SolutionHelperAdaptor_SRA_All(SpanReferenceArea block) : base(block)
        {
            this._sra = block;
        }

        public override bool empty()
        {
            return this._sra.empty();
        }

        /// <summary>
        /// Returns null for an empty span instead of reading from an empty list; remove_first below
        /// does the same and also tolerates a null span.
        /// </summary>
        public override ObjectWithAttributes first()
        {
            if (this._sra.empty())
            {
                return null;
            }

            return this._sra.getNFRA_first();
        }

        public override System.Int32 getChildElementsSize()
        {
            return this._sra.size();
        }
        public override ObjectWithAttributes getChildElementAt(System.Int32 index)
        {
            return (ObjectWithAttributes)this._sra.getAt(index);
        }
        public override ObjectWithAttributes remove_first()
        {
            if (this._sra == null || this._sra.empty())
            {
                return null;
            }

            return this._sra.remove_first();
        }

        /// <summary>
        /// Only FOFloatBase objects are reported as unsplittable; everything else, the columns
        /// included, may be split.
        /// </summary>
        public override System.Boolean getTypeCannotBeSplit(ObjectWithAttributes obj)
        {
            if (obj is FOFloatBase)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
        {
            return new SpanReferenceArea_All(rc);
        }

        /// <summary>
        /// Anything other than a SpanReferenceArea head receiving a NormalFlowReferenceArea is
        /// silently skipped rather than added.
        /// </summary>
        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            if (!(head is SpanReferenceArea) || !(child is NormalFlowReferenceArea))
            {
                return;
            }

            SpanReferenceArea head_sra = (SpanReferenceArea)head;
            head_sra.push_back((NormalFlowReferenceArea)child);
        }

        override public ibex4.layout.Solution getClassSpecificSolution()
        {
            return new ibex4.layout.SpanReferenceAreaSplittingSolution(this._sra);
        }

    }
}
