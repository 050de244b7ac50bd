/*
 * Turns graphic pieces into PDF drawing objects. PDFSegmentListHolderWriter sends each segment of
 * a SegmentListWrapper back through WriterFactory, while its subclasses for filled rectangles and
 * point paths each add a single drawing object under the transform on top of the stack.
 * CommonBorderWriterImpl holds the border and background steps that writers reach through the
 * adapter. It asks the object for its border or background segments and images, gives them the
 * object's z index and writes them, clipping background images to the content box when asked.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.destinations.pdf.writers {
    /// <summary>
    /// General implementation of IPDFWriter
    /// </summary>
    internal class PDFSegmentListHolderWriter : IPDFWriter {

        /// <summary>
        /// Objects other than SegmentListWrapper, and empty segment lists, are skipped. Every
        /// segment must be a GraphicObjectWithAttributes for the foreach cast to succeed.
        /// </summary>
        public virtual void write(WriterAdapter adapter, AreaStack stack,
            TransformationStack tstack, Object obj, bool add_objects,
            epass_type pass_type) {
            if (!(obj is SegmentListWrapper))
                return;
            SegmentListWrapper slw = (SegmentListWrapper)obj;
            GenericList segs = slw.getSegments();

            if (GenericList.empty(segs))
                return;
            foreach(GraphicObjectWithAttributes seg in segs) {
                WriterFactory.write(adapter, stack, tstack, seg, add_objects
                    , pass_type);
            }
        }
    }//PDFSegmentListHolderWriter

    /// <summary>
    /// Replaces write fully; the base class is used only for the shared IPDFWriter entry point.
    /// </summary>
    internal class PDFFilledRectangleWriter : PDFSegmentListHolderWriter {
        public override void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            FilledRectangle fr = obj as FilledRectangle;
            if (fr == null) {
                return;
            }
            ibex4.color.FOColour colour = fr.background_color;
            // The rectangle uses the allocation edges and dimensions with the object's background
            // colour, placed relative to the current top transform.
            PDFRect pdfr = new PDFRect(fr.allocation_offset_left_edge, 
                fr.allocation_offset_top_edge, 
                fr.allocation_inline_progression_dimension,
                fr.allocation_block_progression_dimension
                , colour);

            adapter.addObject(tstack.peek(), pdfr, fr.z_index, add_objects);
        }
    }//PDFFilledRectangleWriter

    internal class PDFPathWriter : PDFSegmentListHolderWriter {
        /// <summary>
        /// A single shared instance; the protected constructor lets only subclasses create others.
        /// </summary>
        static PDFPathWriter _instance = new PDFPathWriter();
        protected PDFPathWriter() {}
        public static PDFPathWriter instance() {
            return _instance;
        }
        public override void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            // Objects that are not a PointPath are ignored. A path becomes one PDFPath, added
            // under the current transform with its own z index.
            PointPath pp = obj as PointPath;
            if (pp == null) {
                return;
            }
            PDFPath pdf = new PDFPath(pp);
            adapter.addObject(tstack.peek(), pdf, pp.z_index, add_objects);
        }
    }//PDFPathWriter

    /// <summary>
    /// common code shared by both PDFPHWriter and PDFRAWriter is implmented
    /// in this (internal) class component (that would not be appropriate in base
    /// class of these classes
    /// </summary>
    internal class CommonBorderWriterImpl {
        private CommonBorderWriterImpl() {} //not instantiable

        /// <summary>
        /// Asks the object for its borders only, as segments in the wrapper fetched from the
        /// rendering context. It copies the object's z index to each segment that has attributes
        /// and writes the segments. Objects without borders are ignored.
        /// </summary>
        public static void writeBorders(WriterAdapter adapter, AreaStack stack, 
            TransformationStack tstack, Object obj, bool add_objects) {
            if ((obj == null) || (!(obj is AnObjectWithBorders))) {
                return;
            }
            AnObjectWithBorders aowb = (AnObjectWithBorders)obj;
            RenderingContext rc = adapter.getRC();
            SegmentListWrapper slw = rc.getBlockToHoldBordersCleared();
            aowb.getBordersOnly(rc, stack, slw);
            if (!SegmentListWrapper.empty(slw)) {

                if (obj is ObjectWithAttributes) {
                    ObjectWithAttributes owa = (ObjectWithAttributes)obj;
                    foreach(Object o in slw.getSegments()) {
                        if (o is ObjectWithAttributes) {
                            ObjectWithAttributes subowa = (ObjectWithAttributes) o;
                            subowa.z_index = owa.z_index;
                        }
                    }
                }
                // Border segments are always written with epass_type.normal, whatever pass the
                // caller is in.
                WriterFactory.write(adapter, stack, tstack, slw, add_objects
                    , epass_type.normal);
            }
        }

        /// <summary>
        /// Writes background fill segments and background images separately. Fills are written
        /// under a border transform built from the start and before border widths. Images are added
        /// under their own transforms, each with the object's z index, and when
        /// clip_background_images is true they are wrapped in a clip push and pop.
        /// </summary>
        public static void writeBackground(WriterAdapter adapter, AreaStack stack, 
            TransformationStack tstack, Object object_to_write
                , bool clip_background_images, bool add_objects) {
            if ((object_to_write == null) || (!(object_to_write is AnObjectWithBorders))) {
                return;
            }
            AnObjectWithBorders aowb = (AnObjectWithBorders)object_to_write;

            RenderingContext rc = adapter.getRC();
            GenericList image_list = rc.getImageListCleared();
            SegmentListWrapper slw = rc.getBlockToHoldBackgroundsCleared();
            // getBackgroundOnly fills both the segment wrapper and the image list, which come from
            // the rendering context.
            aowb.getBackgroundOnly(rc, tstack, slw, image_list);

            //make background transform.  Used for both general backgrounds and for background images
            Transform bg_transform = TransformationHelper.makeBorderTransform(tstack,
                (ObjectWithAttributes)object_to_write, aowb.getBorderStartWidth(),
                aowb.getBorderBeforeWidth());
            bg_transform.transformed_object = (ObjectWithAttributes)aowb;

//background without img
            if (!SegmentListWrapper.empty(slw)) {

                if (object_to_write is ObjectWithAttributes) {
                    ObjectWithAttributes owa1 = (ObjectWithAttributes)object_to_write;
                    foreach(Object o in slw.getSegments()) {
                        if (o is ObjectWithAttributes) {
                            ObjectWithAttributes owa2 = (ObjectWithAttributes) o;
                            owa2.z_index = owa1.z_index;
                        }
                    }
                }
                tstack.push(bg_transform);
                WriterFactory.write(adapter, stack, tstack, slw, add_objects, epass_type.normal);
                tstack.pop();//bg_transform
            }
            if (!GenericList.empty(image_list)) {

                // The clip rectangle is the content box. A content height of 0 falls back to the
                // allocation height, so content 0 and allocation 20000 give a clip of height
                // 20000.
                if (clip_background_images && (object_to_write is ObjectWithAttributes)) {
                    ObjectWithAttributes owa = (ObjectWithAttributes)object_to_write;
                    int height = owa.content_block_progression_dimension;
                    if (height == 0) {
                        height = owa.allocation_block_progression_dimension;
                    }
                    PDFClippingRectPush pdfclrp = new PDFClippingRectPush(owa.content_offset_left_edge,
                        owa.content_offset_top_edge, owa.content_inline_progression_dimension
                        , height
                        , false
                        );
                    adapter.addObject(tstack.peek(), pdfclrp, owa.z_index, add_objects);
                }

//the images are given the z index of the object they are the background of.
                if (object_to_write is ObjectWithAttributes) {
                    ObjectWithAttributes whoot = (ObjectWithAttributes)object_to_write;
                    foreach(Object o in image_list) {
                        if (o is ObjectWithAttributes) {
                            ObjectWithAttributes subowa = (ObjectWithAttributes) o;
                            subowa.z_index = whoot.z_index;
                        }
                    }
                }

                // Only AbstractImageInvocation entries are added, each with its own transform and
                // z index rather than the top of tstack.
                foreach(Object o in image_list) {
                    if (o is AbstractImageInvocation) {
                        AbstractImageInvocation aii = (AbstractImageInvocation)o;
          //using background transform for image
                        adapter.addObject(aii.getTransform(), aii, aii.getZIndex(), add_objects);
                    }
                }

                // The closing clip takes its z index from the top of the area stack, not from
                // object_to_write.
                if (clip_background_images) {
                    ObjectWithAttributes owa = stack.peek();// instanceof FOObject, so clipping rect will contain z_index
                    PDFClippingRectPop pdfclrpop = new PDFClippingRectPop();
                    adapter.addObject(pdfclrpop, owa.z_index, add_objects);
                }
            }
        }

    }//CommonBorderWriterImpl
}//end namespace
