/*
 * Holds the chain of nested areas and formatting objects for the current layout position,
 * outermost at index 0 and innermost last. Most lookups scan from the top down and return the
 * nearest enclosing region, table part, block, reference area, line or text destination, or null
 * when none is on the stack. push and pop keep a count of FOTableFooter entries so
 * getInsideTableFooter can answer without a scan. The two matrix methods walk from the bottom and
 * fold each area's allocation offset and content offset, plus content rotation in getMatrixFromTo,
 * into one TransformMatrix.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.creation;
using ibex4.destinations.pdf;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.regions;
using ibex4.utils;

namespace ibex4.collections {
    internal class AreaStack : ICloneable {
        /// <summary>
        /// Number of FOTableFooter entries on the stack. It is kept only by push and pop, so
        /// changes made through the list from getAsList leave it unchanged.
        /// </summary>
        private int _footer_count;
        private GenericList _impl = new GenericList();
        public AreaStack() {}

        /// <summary>
        /// Builds a new GenericList from the stack's list, unlike getAsList, which hands out the
        /// live list.
        /// </summary>
        public GenericList getImplStackCopy() {
            return new GenericList(this._impl);
        }

        /// <summary>
        /// Pushes the bottom count entries of other, outermost first, so this stack starts as
        /// other's first count levels. Going through push recounts footers among just those
        /// entries.
        /// </summary>
        public AreaStack(AreaStack other, int count) {
            GenericList other_stack = other.getAsList();
            for (int i = 0; i < count; i++) {
                this.push((ObjectWithAttributes) other_stack.getAt(i));
            }
        }

        /// <summary>
        /// Same as the prefix constructor, then places push_this_last on top as the innermost
        /// entry.
        /// </summary>
        public AreaStack(AreaStack other, int count, ObjectWithAttributes push_this_last) {
            GenericList other_stack = other.getAsList();
            for (int i = 0; i < count; i++) {
                this.push((ObjectWithAttributes) other_stack.getAt(i));
            }
            this.push(push_this_last);
        }

        public AreaStack(ObjectWithAttributes one) {
            this.push(one);
        }

        public AreaStack(ObjectWithAttributes one, ObjectWithAttributes two) {
            this.push(one).push(two);
        }

        public AreaStack(ObjectWithAttributes one, ObjectWithAttributes two, ObjectWithAttributes three) {
            this.push(one).push(two).push(three);
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so without the next step the clone would share
        /// the same _impl instance and pushes on one stack would show up on the other.
        /// _footer_count is copied by value.
        /// </summary>
        public object Clone() {
            AreaStack stack = null;
            stack = (AreaStack) this.MemberwiseClone();
            stack._impl = new GenericList(this._impl);
            return stack;
        }

        /// <summary>
        /// Returns this so pushes can be chained, as in new AreaStack(a, b, c).
        /// </summary>
        public AreaStack push(ObjectWithAttributes area) {
            if (area is FOTableFooter) {
                this._footer_count++;
            }
            this._impl.push_back(area);
            return this;
        }

        public int size() {
            return this._impl.Count;
        }

        /// <summary>
        /// Decrements the footer count when the removed entry is a footer, keeping
        /// getInsideTableFooter in step with the stack.
        /// </summary>
        public ObjectWithAttributes pop() {
            object object2 = this._impl.remove_last();
            if (object2 is FOTableFooter) {
                this._footer_count--;
            }
            return (ObjectWithAttributes) object2;
        }

        /// <summary>
        /// Returns the live list, not a copy. Callers that add or remove through it bypass the
        /// footer count.
        /// </summary>
        public GenericList getAsList() {
            return this._impl;
        }

        public FORegion getRegion() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is FORegion) {
                    return (FORegion) this._impl[i];
                }
            }
            return null;
        }

        public FOTable getTable() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is FOTable) {
                    return (FOTable) this._impl[i];
                }
            }
            return null;
        }

        public FOTableBody getTableBody() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is FOTableBody) {
                    return (FOTableBody) this._impl[i];
                }
            }
            return null;
        }


        public FOTableRow getTableRow() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is FOTableRow) {
                    return (FOTableRow) this._impl[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Each entry is tested for both types before moving outward, so whichever is nearer the
        /// top wins. A block inside a region returns the block, while a region on top of a block
        /// returns the region.
        /// </summary>
        public ObjectWithAttributes getBlockLevelNodeOrRegion() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is BlockLevelNode) {
                    return (BlockLevelNode) this._impl[i];
                }
                if (this._impl[i] is FORegion) {
                    return (FORegion) this._impl[i];
                }
            }
            return null;
        }

        public BlockLevelNode getBlockLevelNode() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is BlockLevelNode) {
                    return (BlockLevelNode) this._impl[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Entries that are FOWrapper_Placeholder_BlockLevel are passed over, so the nearest other
        /// FOBlock is returned.
        /// </summary>
        public FOBlock getBlockNotWrapper() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is FOBlock && !(this._impl[i] is FOWrapper_Placeholder_BlockLevel)) {
                    return (FOBlock) this._impl[i];
                }
            }
            return null;
        }

        public ObjectWithAttributes getReferenceArea() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is AReferenceArea) {
                    return (ObjectWithAttributes) this._impl[i];
                }
            }
            return null;
        }

        public SpanReferenceArea getSpanReferenceArea() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is SpanReferenceArea) {
                    return (SpanReferenceArea) this._impl[i];
                }
            }
            return null;
        }

        public NormalFlowReferenceArea getNormalFlowReferenceArea() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is NormalFlowReferenceArea) {
                    return (NormalFlowReferenceArea) this._impl[i];
                }
            }
            return null;
        }

        public SubRegion getSubRegion() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is SubRegion) {
                    return (SubRegion) this._impl[i];
                }
            }
            return null;
        }

        public FOLine getLine() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is FOLine) {
                    return (FOLine) this._impl[i];
                }
            }
            return null;
        }

        public ObjectWithAttributes peek() {
            return (ObjectWithAttributes) this._impl.last();
        }

        /// <summary>
        /// Walks from the outermost entry and, for each area, multiplies in a translation by its
        /// allocation offset, then one by its content offset when it is unrotated. It stops after
        /// including containing_reference_area, or uses every entry if that area is absent. For
        /// pure translations the offsets add: allocation offsets (10,20) and (5,5) with zero
        /// content offsets give e=15, f=25. An empty stack returns null.
        /// </summary>
        public TransformMatrix getMatrixUpTo(ObjectWithAttributes containing_reference_area) {
            TransformMatrix matrix = null;
            TransformMatrix matrix2 = null;
            foreach (ObjectWithAttributes attributes in this._impl) {
                matrix2 = new TransformMatrix();
                matrix2.a = 1f;
                matrix2.b = 0f;
                matrix2.c = 0f;
                matrix2.d = 1f;
                matrix2.e = attributes.allocation_offset_left_edge;
                matrix2.f = attributes.allocation_offset_top_edge;
                if (null != matrix) {
                    matrix.multiplyInPlace(matrix2);
                } else {
                    matrix = matrix2;
                }

                matrix2 = new TransformMatrix();
                if (attributes.content_rotation_ccw_degrees == 0) {
                    matrix2.a = 1f;
                    matrix2.b = 0f;
                    matrix2.c = 0f;
                    matrix2.d = 1f;
                    matrix2.e = attributes.content_offset_left_edge;
                    matrix2.f = attributes.content_offset_top_edge;
                }
                matrix.multiplyInPlace(matrix2);

                if (ReferenceEquals(attributes, containing_reference_area)) {
                    break;
                }
            }
            return matrix;
        }

        /// <summary>
        /// Entries below containing_reference_area are skipped. include_reference_area decides
        /// whether that area adds its own offsets, and the walk stops after parent has been folded
        /// in. If containing_reference_area is not on the stack, the identity matrix comes back.
        /// </summary>
        public TransformMatrix getMatrixFromTo(ObjectWithAttributes containing_reference_area,
            bool include_reference_area, ObjectWithAttributes parent) {
            TransformMatrix matrix = null;
            TransformMatrix result = new TransformMatrix(1f, 0f, 0f, 1f, 0f, 0f);
            var match_found = false;
            var matrix2 = new TransformMatrix();
            // matrix2 is reused for every step, and each branch sets all six fields before it is
            // multiplied in.
            foreach (ObjectWithAttributes area in this._impl) {
                if (!match_found) {
                    if (!ReferenceEquals(area, containing_reference_area)) {
                        continue;
                    }
                    match_found = true;
                    if (!include_reference_area) {
                        continue;
                    }
                }
                matrix2.a = 1f;
                matrix2.b = 0f;
                matrix2.c = 0f;
                matrix2.d = 1f;
                matrix2.e = area.allocation_offset_left_edge;
                matrix2.f = area.allocation_offset_top_edge;
                result.multiplyInPlace(matrix2);

                if (area.content_rotation_ccw_degrees == 0) {
                    matrix2.a = 1f;
                    matrix2.b = 0f;
                    matrix2.c = 0f;
                    matrix2.d = 1f;
                    matrix2.e = area.content_offset_left_edge;
                    matrix2.f = area.content_offset_top_edge;
                } else {
                    // A rotated area uses the rotation form a=cos, b=sin, c=-sin, d=cos,
                    // translated by content_origin_offset_x/y instead of the content offsets.
                    double radians = Transform.degreeToRadian(area.content_rotation_ccw_degrees);
                    double cos = Math.Cos(radians);
                    double sin = Math.Sin(radians);
                    matrix2.a = (float) cos;
                    matrix2.b = (float) sin;
                    matrix2.c = (float) (-sin);
                    matrix2.d = (float) cos;
                    matrix2.e = area.content_origin_offset_x;
                    matrix2.f = area.content_origin_offset_y;
                }
                result.multiplyInPlace(matrix2);

                if (ReferenceEquals(area, parent)) {
                    break;
                }
            }
            matrix = result;
            return matrix;
        }
        /// <summary>
        /// Unlike the other lookups, this scans from the bottom, so it returns the outermost
        /// PageViewportArea.
        /// </summary>
        public PageViewportArea getPageViewportArea() {
            for (int i = 0; i < this._impl.size(); i++) {
                if (this._impl[i] is PageViewportArea) {
                    return (PageViewportArea) this._impl[i];
                }
            }
            return null;
        }

        public bool getInsideTableFooter() {
            return this._footer_count > 0;
        }

        /// <summary>
        /// A null target returns the nearest ITextDestination. Otherwise the flag is set only after
        /// the target's own entry has been tested, so the result is the nearest ITextDestination
        /// below the target, never the target itself. For [A, B, T] with target B, T and B are
        /// passed and A is returned. A target not on the stack gives null.
        /// </summary>
        public ITextDestination getTextDestinationAbove(ObjectWithAttributes target) {
            bool flag = target == null;
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (flag && this._impl[i] is ITextDestination) {
                    return (ITextDestination) this._impl[i];
                }
                if (target == null || ReferenceEquals(this._impl[i], target)) {
                    flag = true;
                }
            }
            return null;
        }

        public ITextDestination getTextDestination() {
            for (int i = this._impl.size() - 1; i >= 0; i--) {
                if (this._impl[i] is ITextDestination) {
                    return (ITextDestination) this._impl[i];
                }
            }
            return null;
        }
    }
}
