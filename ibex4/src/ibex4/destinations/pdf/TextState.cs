/*
 * Writes PDF content-stream operators for text and graphics into a RenderingContext and caches
 * what it last wrote: font, size, bold overstrike, stroke width, stroke and fill colours, and
 * whether a BT/ET text object is open. The cache lets repeated settings be skipped. Graphics work
 * that needs q/Q first closes any open text object through pushGraphicsState, which returns
 * whether text was open. The caller then reopens it with reopenText after popGraphicsState. Two
 * colour stacks follow the q/Q nesting, and subclasses supply the CMYK or RGB colour operator
 * bytes.
 */
using System;
using ibex4.color;
using ibex4.pathcomponents;
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.destinations.pdf.primitives;
using ibex4.collections;
using ibex4.logical;
using ibex4.utils;
namespace ibex4.destinations.pdf 
{
    internal abstract class TextState
    {
        /// <summary>
        /// Sentinel pushed onto the colour stacks in place of a null colour. popGraphicsState
        /// recognises it by reference, not by value, and turns it back into null, so an ordinary
        /// black colour object pushed by callers stays black.
        /// </summary>
        private static FOColour NULL_COLOR = ColorFactory.make("black");
        private static readonly float DEFAULT_RISE = 0;
        /// <summary>
        /// Marks the cached stroke width as unknown, so the next setStrokeWidth call always writes
        /// the width operator.
        /// </summary>
        private const int SW_UNDEFINED = -1;

        /// <summary>
        /// Colour operator bytes handed to PDFColorFactory; the subclass constructor supplies them,
        /// so the same code writes CMYK or RGB colour instructions.
        /// </summary>
        private byte[] _strokingBytes;
        private byte[] _nonstrokingBytes;
        private FOColour _defaultColor;

        /// <summary>
        /// Colours last written to the stream, or null when unknown; the set methods compare
        /// against these to skip redundant colour operators.
        /// </summary>
        private FOColour _current_non_stroking_color;
        private FOColour _current_stroking_color;
        private float _currentStrokeWidth;
        /// <summary>
        /// True while a BT text object is open; pushGraphicsState writes ET before q when this is
        /// set, and reopenText sets it again.
        /// </summary>
        private bool _inside_begin_text_end_text;
        private IPhysicalFont _currentFont;
        private float _currentFontSize;
        private bool _currentBoldOverstrike;
        /// <summary>
        /// Saved colours, one entry per pushColors call, taken back by popGraphicsState; null
        /// colours are stored as NULL_COLOR.
        /// </summary>
        private GenericList _strokingColorStack=new GenericList();
        private GenericList _nonStrokingColorStack=new GenericList();
        private float currentRise=DEFAULT_RISE;

        public TextState(byte[]nonStrokingBytes,byte[]strokingBytes)
        {
            _strokingBytes=strokingBytes;
            _nonstrokingBytes=nonStrokingBytes;
        }

        /// <summary>
        /// Writes the kerned-text operator bytes after a space; the constant itself ends the line.
        /// </summary>
        public void outputKerned(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.OUTPUT_KERNED_BYTES_CR);
        }

        /// <summary>
        /// Fonts are compared by reference, so an equal but distinct font object still counts as a
        /// change and causes Tf to be written.
        /// </summary>
        private bool fontIsSameAsCurrent(IPhysicalFont newone, float fontSize, bool boldOverstrike)
        {
            if (object.ReferenceEquals(_currentFont, newone) && _currentFontSize == fontSize && _currentBoldOverstrike == boldOverstrike)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes '/name size Tf' only when font, size or bold flag differ from the cache; for
        /// example, the same font at 10 and then at 12 writes Tf twice, while a second call at 12
        /// writes nothing.
        /// </summary>
        public void setFont(RenderingContext rc, IPhysicalFont newone, float fontSize, bool bold_overstrike)
        {
            if (!fontIsSameAsCurrent(newone, fontSize, bold_overstrike))
            {
                _currentFont = newone;
                _currentFontSize = fontSize;
                _currentBoldOverstrike = bold_overstrike;
                rc.space();
                rc.write(newone.getUniqueName());
                rc.space();
                PDFReal.getBytes(rc, fontSize);
                rc.space();
                rc.write(ColorIndependentCodes.SET_FONT_BYTES);
            }
            // Bold is simulated with text rendering mode 2 (fill then stroke) and a 0.2 line
            // width, written on every call that has the flag set. The stroke colour is set to the
            // current fill colour so the outline matches the glyphs; popShimFont switches back to
            // mode 0.
            if (bold_overstrike)
            {
                rc.write(" 2 Tr 0.2 w");
                if (_current_non_stroking_color != null)
                {
                    setStrokingColor(rc, _current_non_stroking_color);
                }
            }

        }

        /// <summary>
        /// x and y go through getBytes as plain numbers, unlike the graphics methods, which use
        /// getBytesFromMps; inverted only selects which prefix bytes come first.
        /// </summary>
        public void textMoveTo(RenderingContext rc, float x, float y , bool inverted)
        {
            rc.space();
            if (inverted)
            {
                rc.write(ColorIndependentCodes.TM_PREFIX_BYTES_INVERTED);
            }
            else
            {
                rc.write(ColorIndependentCodes.TM_PREFIX_BYTES);
            }
            rc.space();
            PDFReal.getBytes(rc, x);
            rc.space();
            PDFReal.getBytes(rc, y);
            rc.space();
            rc.write(ColorIndependentCodes.TM_TRANSLATE);
        }

        public void handleUnderline(RenderingContext rc, int offset_to_bottom_of_text, int allocation_offset_start_edge
            , int offsetOfUnderlineMps, int widthOfTextMPS, int heightOfUnderlineMps, FOColour color)
        {
           handleOverOrUnderline(rc, offset_to_bottom_of_text, allocation_offset_start_edge, offsetOfUnderlineMps, widthOfTextMPS, heightOfUnderlineMps, color);
        }

        public void handleOverline(RenderingContext rc, int offset_to_bottom_of_text, int allocation_offset_start_edge
            , int offsetMps, int widthOfTextMPS, int heightMps, FOColour color)
        {
           handleOverOrUnderline(rc, offset_to_bottom_of_text, allocation_offset_start_edge, offsetMps, widthOfTextMPS, heightMps, color);
        }

        /// <summary>
        /// Draws one horizontal stroke inside q/Q and reopens text afterwards if it was open.
        /// Example: a bottom offset of 10000 and a line offset of 1500 give y = -11500, with x
        /// running from the start edge to start plus width. A zero height makes lineTo write
        /// neither segment nor stroke.
        /// </summary>
        private void handleOverOrUnderline(RenderingContext rc, int offset_to_bottom_of_text, int allocation_offset_start_edge
            , int offsetOfUnderlineMps, int allocation_inline_progression_dimension, int heightMps, FOColour color)
        {
            int ypos = -offset_to_bottom_of_text - offsetOfUnderlineMps;
            int ypos2 = ypos;
            int xpos = allocation_offset_start_edge;
            int xpos2 = xpos + allocation_inline_progression_dimension;
            // Must come before moveTo: the path and colour change sit inside q so Q discards them,
            // and the returned flag says whether BT must be reopened.
            bool reopen = pushGraphicsState(rc);
            moveTo(rc, xpos, ypos);
            if (color != null)
            {
                setStrokingColor(rc, color);
            }
            lineTo(rc, xpos2, ypos2, heightMps);
            popGraphicsState(rc);
            if (reopen)
            {
                reopenText(rc);
            }
        }

        public void handleStrikethrough(RenderingContext rc, int offset_to_bottom_of_text, int allocation_offset_start_edge
            , float fontSize, int strikethroughOffset,int widthOfTextMPS, int heightOfUnderlineMps, FOColour color)
        {
            // Unlike under and overlines, the offset is added here, placing the line above the
            // text bottom: a bottom offset of 10000 with a strikethrough offset of 3000 gives y =
            // -7000.
            int ypos = -offset_to_bottom_of_text + strikethroughOffset; 
            int ypos2 = ypos;
            int xpos = allocation_offset_start_edge;
            int xpos2 = xpos + widthOfTextMPS;

            bool reopen = pushGraphicsState(rc);
            moveTo(rc, xpos, ypos);
            if (color != null)
            {
                setStrokingColor(rc, color);
            }
            lineTo(rc, xpos2, ypos2, heightOfUnderlineMps);
            popGraphicsState(rc);
            if (reopen)
            {
                reopenText(rc);
            }
        }

        /// <summary>
        /// Starts a new subpath at the point, with both values written through getBytesFromMps.
        /// </summary>
        public void moveTo(RenderingContext rc, int xMps, int yMps)
        {
            rc.space();
            PDFReal.getBytesFromMps(rc, xMps);
            rc.space();
            PDFReal.getBytesFromMps(rc, yMps);
            rc.space();
            rc.write(ColorIndependentCodes.GRAPHICS_MOVE_BYTES);

        }

        /// <summary>
        /// Appends a rectangle with the values exactly as given; graphicsFilledRectangle negates
        /// its height itself, and this method does not.
        /// </summary>
        public void rect(RenderingContext rc, int left, int top, int width, int height)
        {
            rc.space();
            PDFReal.getBytesFromMps(rc, left);
            rc.space();
            PDFReal.getBytesFromMps(rc, top);
            rc.space();
            PDFReal.getBytesFromMps(rc, width);
            rc.space();
            PDFReal.getBytesFromMps(rc, height);
            rc.space();
            rc.write(ColorIndependentCodes.RECTANGLE_BYTES);

        }

        /// <summary>
        /// Skips writing when the width equals the cached one, unless the cache holds SW_UNDEFINED
        /// after a pop; a written width replaces the cache.
        /// </summary>
        public void setStrokeWidth(RenderingContext rc, int widthMps)
        {
            if(_currentStrokeWidth!=SW_UNDEFINED && widthMps==_currentStrokeWidth)
            {
                return;
            }
            _currentStrokeWidth=widthMps;
            rc.space();
            PDFReal.getBytesFromMps(rc, widthMps);
            rc.space();
            rc.write(ColorIndependentCodes.SET_STROKE_WIDTH_BYTES);
        }

        /// <summary>
        /// Float version of setStrokeWidth, sharing the same cache and the same skip rule.
        /// </summary>
        public void setStrokeWidthF(RenderingContext rc, float widthMps)
        {
            if (_currentStrokeWidth != SW_UNDEFINED && widthMps == _currentStrokeWidth)
            {
                return;
            }
            _currentStrokeWidth = widthMps;
            rc.space();
            PDFReal.getBytesFromMps(rc, widthMps);
            rc.space();
            rc.write(ColorIndependentCodes.SET_STROKE_WIDTH_BYTES);
        }

        /// <summary>
        /// Appends a segment, sets the width and strokes it in one call; a zero width writes
        /// nothing at all, not even the segment.
        /// </summary>
        public void lineTo(RenderingContext rc, int xMps, int yMps, int widthMps)
        {
            if(widthMps==0)
            {
                return;
            }
            rc.space();
            PDFReal.getBytesFromMps(rc, xMps);
            rc.space();
            PDFReal.getBytesFromMps(rc, yMps);
            rc.space();
            rc.write(ColorIndependentCodes.GRAPHICS_DO_LINE_BYTES);
            setStrokeWidth(rc,widthMps);
            rc.space();
            rc.write(ColorIndependentCodes.DRAW_STROKE_BYTES);
        }

        /// <summary>
        /// Appends a segment only; setting the width and painting are left to the caller.
        /// </summary>
        public void lineTo(RenderingContext rc, int xMps, int yMps)
        {
            rc.space();
            PDFReal.getBytesFromMps(rc, xMps);
            rc.space();
            PDFReal.getBytesFromMps(rc, yMps);
            rc.space();
            rc.write(ColorIndependentCodes.GRAPHICS_DO_LINE_BYTES);
        }

        public void reset(RenderingContext rc)
        {
        }

        /// <summary>
        /// Closes any open text object before q; see the two-argument overload for the returned
        /// flag.
        /// </summary>
        public bool pushGraphicsState(RenderingContext rc)
        {
            return pushGraphicsState(rc, false);
        }

        /// <summary>
        /// Replaces null with NULL_COLOR so that every call adds exactly one entry to each stack,
        /// matching the single entry that each pop removes.
        /// </summary>
        private void pushColors()
        {
            if (_current_stroking_color == null)
            {
                _strokingColorStack.push_back(NULL_COLOR);
            }
            else
            {
                _strokingColorStack.push_back(_current_stroking_color);
            }
            if (_current_non_stroking_color == null)
            {
                _nonStrokingColorStack.push_back(NULL_COLOR);
            }
            else
            {
                _nonStrokingColorStack.push_back(_current_non_stroking_color);
            }

        }

        /// <summary>
        /// Returns whether a text object was open before the call. Unless ignore_state is true, an
        /// open text object is ended with ET, because q may not appear inside BT/ET, and the flag
        /// is cleared. The caller must call reopenText after popGraphicsState when the result is
        /// true. With ignore_state true, no ET is written and the flag is left as it was.
        /// </summary>
        public bool pushGraphicsState(RenderingContext rc, bool ignore_state)
        {
            bool begin_text_state=_inside_begin_text_end_text;
            if (!ignore_state)
            {
                if (_inside_begin_text_end_text)
                {
                    rc.space();
                    rc.write(ColorIndependentCodes.END_TEXT);
                }
                _inside_begin_text_end_text = false;
            }
            rc.space();
            rc.write(ColorIndependentCodes.PUSH_GRAPHICS_STACK_BYTES);
            pushColors();
            return begin_text_state;
        }


        /// <summary>
        /// Writes Q and restores both colour caches from the stacks, or sets them to null when a
        /// stack is empty. The stroke width and font caches are cleared because Q returns the PDF
        /// to its state at q, which the cache may not reflect. As a result, the next setStrokeWidth
        /// or setFont call writes again.
        /// </summary>
        public void popGraphicsState(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.POP_GRAPHICS_STACK_BYTES_CR);
            if (_strokingColorStack.size() > 0)
            {
                _current_stroking_color = (FOColour)_strokingColorStack.last();
                if (object.ReferenceEquals(_current_stroking_color, NULL_COLOR))
                {
                    _current_stroking_color = null;
                }
                _strokingColorStack.remove_last();
            }
            else
            {
                _current_stroking_color = null;
            }
            if (_nonStrokingColorStack.size() > 0)
            {
                _current_non_stroking_color = (FOColour)_nonStrokingColorStack.last();
                if (object.ReferenceEquals(_current_non_stroking_color, NULL_COLOR))
                {
                    _current_non_stroking_color = null;
                }
                _nonStrokingColorStack.remove_last();
            }
            else
            {
                _current_non_stroking_color = null;
            }
            _currentStrokeWidth = SW_UNDEFINED;
            _currentFont = null;

        }

        #region graphics

        /// <summary>
        /// Places the object at the position with 1000 for both size arguments, the same value the
        /// two-argument translate writes into its scale entries.
        /// </summary>
        public void invokeObject(RenderingContext rc,Name name,int xMps,int yMps)
        {
            invokeObject(rc, name, xMps, yMps, 1000, 1000);            
       }

        /// <summary>
        /// A zero width or height is raised to 1 so the scale matrix built from it never has a zero
        /// entry and stays invertible. A null clip rectangle selects the unclipped path.
        /// </summary>
        public void invokePossiblyClippedImage(RenderingContext rc, Name name, Transform transform, int image_width_mps, int image_height_mps
            ,ClipRect clip_rect)
        {
            if (image_width_mps == 0)
            {
                image_width_mps = 1;
            }
            if (image_height_mps == 0)
            {
                image_height_mps = 1;
            }
            if (clip_rect == null)
            {
                invokeUnclippedImage(rc, name, transform, image_width_mps, image_height_mps);
            }
            else
            {
                invokeClippedImage(rc, name, transform, image_width_mps, image_height_mps, clip_rect);
            }
        }

        /// <summary>
        /// Order matters: q, then the caller's transform, then the clip rectangle, then the image
        /// scale, so the clip applies in the transformed but unscaled space. The clip height is
        /// negated so the rectangle runs down from its top; for example, top 5000 with a depth of
        /// 2000 covers 5000 down to 3000.
        /// </summary>
        private void invokeClippedImage(RenderingContext rc, Name name, Transform transform, int image_width_mps, int image_height_mps
            ,ClipRect clip_rect)
        {
             Transform transform1=new Transform(transform.m11,transform.m12,transform.m21,transform.m22,transform.dx,transform.dy);
            transform1.multiply(image_width_mps/1000f,0,0,image_height_mps/1000f,0,0);
            Transform newTransform=new Transform(transform1.m11,transform1.m12,transform1.m21,transform1.m22,transform1.dx,transform1.dy,null);

            rc.space();
            bool reopen_text=pushGraphicsState(rc);
            translate(rc,transform );
            ClippingPath cp = new ClippingPath(rc);
            cp.rect(clip_rect.left, clip_rect.top, clip_rect.inline_progression_dimension, -clip_rect.block_progression_dimension).clip();

            renderGraphicsPathNoStackOperations(rc, cp, null);
            translate(rc, new Transform(image_width_mps / 1000f, 0, 0, image_height_mps / 1000f, 0, 0));

            name.writeAsPDF(rc);
            rc.space();
            rc.write(ColorIndependentCodes.EXECUTE_EXTERNAL_OBJECT_BYTES);
            popGraphicsState(rc);
            if(reopen_text)
            {
                reopenText(rc);
            }
    }

        /// <summary>
        /// A null transform writes nothing. The copy is multiplied by the image size divided by
        /// 1000, so a 20000 by 10000 image gets scales of 20 and 10, and the caller's transform is
        /// left unchanged.
        /// </summary>
        private void invokeUnclippedImage(RenderingContext rc, Name name, Transform transform, int image_width_mps, int image_height_mps)
        {
            if (transform == null)
            {
                return;
            }

            Transform transform1 = new Transform(transform.m11, transform.m12, transform.m21, transform.m22, transform.dx, transform.dy);
            transform1.multiply(image_width_mps / 1000f, 0, 0, image_height_mps / 1000f, 0, 0);

            rc.space();
            bool reopen_text = pushGraphicsState(rc);
            translate(rc, transform1);
            name.writeAsPDF(rc);
            rc.space();
            rc.write(ColorIndependentCodes.EXECUTE_EXTERNAL_OBJECT_BYTES);
            popGraphicsState(rc);
            if (reopen_text)
            {
                reopenText(rc);
            }
        }

        /// <summary>
        /// Writes 'xSize 0 0 ySize x y cm' followed by '/name Do', wrapped in q/Q so the matrix
        /// does not outlast the call, then reopens text if it had been open.
        /// </summary>
        public void invokeObject(RenderingContext rc, Name name, int xPosMps, int yPosMps, int xSizeMps, int ySizeMps)
        {
            bool reopen_text = pushGraphicsState(rc);

            rc.space();
            PDFReal.getBytesFromMps(rc,  xSizeMps);
            rc.space();
            rc.write("0 0");
            rc.space();
            PDFReal.getBytesFromMps(rc, ySizeMps);
            rc.space();

            PDFReal.getBytesFromMps(rc, xPosMps);
            rc.space();
            PDFReal.getBytesFromMps(rc, yPosMps);
            rc.space();
            rc.write(ColorIndependentCodes.CM_TRANSLATE);

            name.writeAsPDF(rc);
            rc.space();
            rc.write(ColorIndependentCodes.EXECUTE_EXTERNAL_OBJECT_BYTES);

            popGraphicsState(rc);
            if(reopen_text)
            {
                reopenText(rc);
            }
        }



        /// <summary>
        /// Concatenates a scale and translate matrix with no q/Q of its own, so the change lasts
        /// until the caller's next Q.
        /// </summary>
        public void translate(RenderingContext rc, int xPosMps, int yPosMps, int xSizeMps, int ySizeMps)
        {
            rc.space();
            PDFReal.getBytesFromMps(rc, xSizeMps);
            rc.write(" 0 0 ");
            PDFReal.getBytesFromMps(rc, ySizeMps);
            rc.space();
            PDFReal.getBytesFromMps(rc, xPosMps);
            rc.space();
            PDFReal.getBytesFromMps(rc, yPosMps);
            rc.space();
            rc.write(ColorIndependentCodes.CM_TRANSLATE);
        }

        public void translate(RenderingContext rc, int xPosMps, int yPosMps)
        {
            rc.space();
            PDFReal.getBytesFromMps(rc, 1000 );
            rc.write(" 0 0 ");
            PDFReal.getBytesFromMps(rc, 1000 );
            rc.space();
            PDFReal.getBytesFromMps(rc, xPosMps);
            rc.space();
            PDFReal.getBytesFromMps(rc, yPosMps);
            rc.space();
            rc.write(ColorIndependentCodes.CM_TRANSLATE);
        }

        /// <summary>
        /// Writes the rotation matrix [cos sin -sin cos x y]; for 90 degrees, cos 0 and sin 1 give
        /// '0 1 -1 0 x y cm'.
        /// </summary>
        public void translate(RenderingContext rc, int xPosMps, int yPosMps, double cos, double sin)
        {
            rc.space();
            float cosf=(float)cos;
            float sinf=(float)sin;
            PDFReal.getBytes(rc, cosf);
            rc.space();
            PDFReal.getBytes(rc, sinf);
            rc.space();
            PDFReal.getBytes(rc, -sinf);
            rc.space();
            PDFReal.getBytes(rc, cosf);
            rc.space();
            PDFReal.getBytesFromMps(rc, xPosMps);
            rc.space();
            PDFReal.getBytesFromMps(rc, yPosMps);
            rc.space();
            rc.write(ColorIndependentCodes.CM_TRANSLATE);
        }

        /// <summary>
        /// The four matrix entries are written as they are, while dx and dy are first divided by
        /// 1000.
        /// </summary>
        public void translate(RenderingContext rc, Transform transform)
        {
            rc.space();

            PDFReal.getBytes(rc, transform.m11);
            rc.space();
            PDFReal.getBytes(rc, transform.m12);
            rc.space();
            PDFReal.getBytes(rc, transform.m21);
            rc.space();
            PDFReal.getBytes(rc, transform.m22);
            rc.space();
            PDFReal.getBytes(rc, transform.dx/1000.0f);
            rc.space();
            PDFReal.getBytes(rc, transform.dy/1000.0f);
            rc.space();
            rc.write(ColorIndependentCodes.CM_TRANSLATE);
        }




        /// <summary>
        /// The fill colour is set inside q/Q, so popGraphicsState brings back the previous fill
        /// colour cache. The height is negated so the rectangle extends downward from y1.
        /// </summary>
        public void graphicsFilledRectangle(RenderingContext rc, int x1Mps, int y1Mps, int widthMps, int heightMps, FOColour color)
        {
            bool reopen_text = pushGraphicsState(rc);
            setNonStrokingColor(rc, color);

            rc.space();
            PDFReal.getBytesFromMps(rc, x1Mps);
            rc.space();
            PDFReal.getBytesFromMps(rc, y1Mps);
            rc.space();
            PDFReal.getBytesFromMps(rc, widthMps);
            rc.space();
            PDFReal.getBytesFromMps(rc, -heightMps);
            rc.space();
            rc.write(ColorIndependentCodes.RECTANGLE_BYTES);
            rc.space();
            rc.write(ColorIndependentCodes.FILL_BYTES);

            popGraphicsState(rc);
            if (reopen_text)
            {
            reopenText(rc);
            }
        }

        /// <summary>
        /// Unlike the three-argument lineTo, this also sets the stroke colour, between the segment
        /// and the stroke operator.
        /// </summary>
        public void lineTo(RenderingContext rc, int xMps, int yMps, int widthMps, FOColour color)
        {
            if (widthMps == 0)
            {
                return;
            }
            // No q here: the caller has already started the path with moveTo, and only path
            // operators may follow until it is painted.
            FOColour previous_color = _current_stroking_color;
            
            rc.space();
            PDFReal.getBytesFromMps(rc, xMps);
            rc.space();
            PDFReal.getBytesFromMps(rc, yMps);
            rc.space();
            rc.write(ColorIndependentCodes.GRAPHICS_DO_LINE_BYTES);
            setStrokeWidth(rc, widthMps);
            setStrokingColor(rc, color);
            rc.space();
            rc.write(ColorIndependentCodes.DRAW_STROKE_BYTES);

            // The previous stroke colour is set again so the line colour does not carry over.
            setStrokingColor(rc, previous_color);

        }

        #endregion graphics

        #region BT/ET  text

        /// <summary>
        /// Called after popGraphicsState when pushGraphicsState reported an open text object; it
        /// always writes BT.
        /// </summary>
        private void reopenText(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.BEGIN_TEXT);
            _inside_begin_text_end_text=true;
        }

        /// <summary>
        /// Always writes BT, even if a text object is already open; beginTextIfRequired checks the
        /// flag first.
        /// </summary>
        public void beginText(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.BEGIN_TEXT);
            _inside_begin_text_end_text=true;
        }

        /// <summary>
        /// Writes BT only when no text object is open, so it can be called before each text run.
        /// </summary>
        public void beginTextIfRequired(RenderingContext rc)
        {
            if(!_inside_begin_text_end_text)
            {
                rc.space();
                rc.write(ColorIndependentCodes.BEGIN_TEXT);
            }
            _inside_begin_text_end_text = true;
        }


        public void endText(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.END_TEXT);
            _inside_begin_text_end_text=false;
        }

        /// <summary>
        /// Writes ET only when a text object is open, and endText clears the flag.
        /// </summary>
        public void endTextIfRequired(RenderingContext rc)
        {
            if(_inside_begin_text_end_text)
            {
                endText(rc);
            }
        }

        private void graphicsStroke(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.DRAW_STROKE_BYTES);
        }

        /// <summary>
        /// Paints the current path with the stroke operator; graphicsStroke writes the same bytes.
        /// </summary>
        public void stroke(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.DRAW_STROKE_BYTES);
        }

        public void closePath(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.CLOSE_PATH_BYTES);
        }
        public void strokePath(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.STROKE_PATH_BYTES);
        }


        public void clip(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.CLIP_AND_END_BYTES);
        }

        public void clipNoEnd(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.CLIP_BYTES);
        }

        public void wstarn(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.CLIP_STAR_AND_END_BYTES);
        }

        public void endPathNoFillOrStroke(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.END_PATH);
        }

        private void graphicsFill(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.FILL_BYTES);
        }

        public void fill(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.FILL_BYTES);
        }
        public void fillUsingEvenOddRule(RenderingContext rc)
        {
            rc.space();
            rc.write(ColorIndependentCodes.FILL_BYTES_USING_EVEN_ODD_RULE);
        }

        #region  bezierCurve

        /// <summary>
        /// Appends the curve and then sets the stroke width; the overload without a width instead
        /// ends the line with a carriage return.
        /// </summary>
        public void bezierCurveToMps(RenderingContext rc, int xMps, int yMps, XY control1, XY control2, int widthMps)
        {
            bezierCurveToMpsNoWidth(rc,xMps, yMps, control1, control2);
            setStrokeWidth(rc,widthMps);
        }
        public void bezierCurveToMps(RenderingContext rc, int xMps, int yMps, XY control1, XY control2)
        {
            bezierCurveToMpsNoWidth(rc, xMps, yMps, control1, control2);
            rc.cr();
        }

        /// <summary>
        /// Writes control1, then control2, then the end point, which is the operand order of the
        /// PDF curve operator.
        /// </summary>
        private void bezierCurveToMpsNoWidth(RenderingContext rc, int xMps, int yMps, XY control1, XY control2)
        {
            rc.space();
            PDFReal.getBytesFromMps(rc, control1.ax);
            rc.space();
            PDFReal.getBytesFromMps(rc, control1.ay);
            rc.space();
            PDFReal.getBytesFromMps(rc, control2.ax);
            rc.space();
            PDFReal.getBytesFromMps(rc, control2.ay);
            rc.space();
            PDFReal.getBytesFromMps(rc, xMps);
            rc.space();
            PDFReal.getBytesFromMps(rc, yMps);
            rc.space();
            rc.write(ColorIndependentCodes.GRAPHICS_DO_CURVE_BYTES);

        }


        #endregion

        #region  graphicsResetStrokingDash

        /// <summary>
        /// Writes '[] 0 d', an empty dash array, which makes strokes solid again.
        /// </summary>
        public void graphicsResetStrokingDash(RenderingContext rc)
        {
            rc.write(" [] 0 d");
        }

        #endregion

        #region setStrokingDash

        /// <summary>
        /// pdfPattern is written verbatim before d, so it must already be a PDF dash array and
        /// phase, such as '[3 2] 0'.
        /// </summary>
        public void setStrokingDash(RenderingContext rc, string pdfPattern)
        {
            rc.space();
            rc.write(pdfPattern);
            rc.write(" d");
        }

        #endregion

        #region graphic path



        /// <summary>
        /// Nothing is written for fewer than two components. Unless the first component is NoPush,
        /// the path is wrapped in q/Q, with text closed before it and reopened after. A transform
        /// adds a second, inner q/Q around its matrix, and each component writes its own operators
        /// through execute with this object.
        /// </summary>
        public void renderGraphicsPath(RenderingContext rc, PointPath path, Transform transform)
        {
            GenericList components=path.getPoints();
            if(components.Count<2)
            {
                return;
            }
            bool reset_text_state=false;
            bool apply_state=true;
            if(components.first() is NoPush)
            {
                apply_state=false;
            }

            if(apply_state)
            {
            reset_text_state=pushGraphicsState(rc);
            }
            if(transform!=null)
            {
            pushGraphicsState(rc);
              translate(rc,transform);
            }
            foreach(PathComponent pc in components)
            {
              pc.execute(rc,path,this);
            }
            if(transform!=null)
            {
              popGraphicsState(rc);
            }
            if(apply_state)
            {
            popGraphicsState(rc);
            if(reset_text_state)
            {
                reopenText(rc);
            }
            }
        }



        /// <summary>
        /// Writes the transform and the components with no q/Q and no text handling;
        /// invokeClippedImage calls it after its own q, when text has already been closed.
        /// </summary>
        public void renderGraphicsPathNoStackOperations(RenderingContext rc, PointPath path, Transform transform)
        {
            GenericList components = path.getPoints();
            if (components.Count < 2)
            {
                return;
            }

            if (transform != null)
            {
                translate(rc, transform);
            }
            foreach (PathComponent pc in components)
            {
                pc.execute(rc, path, this);
            }
        }

        #endregion graphic path

        #region offsetBetweenWords

        /// <summary>
        /// A zero offset writes nothing. Otherwise the value is written negated, with a space on
        /// each side, so 250 becomes -250.
        /// </summary>
        public void offsetBetweenWords(RenderingContext rc, float offset)
        {
            if(offset==0)
            {
                return;
            }
            rc.space();
            rc.write(-offset);
            rc.space();
        }

        #endregion

        #region popShimFont

        /// <summary>
        /// Writes text rendering mode 0 (fill only), ending the fill-and-stroke mode that setFont
        /// uses for bold.
        /// </summary>
        public void popShimFont(RenderingContext rc)
        {
            rc.space();
            rc.write("0 Tr ");
            rc.space();
        }

        #endregion
#region setColour

        /// <summary>
        /// A null colour is ignored; otherwise the fill instruction is written only when the colour
        /// differs from the cache by Equals.
        /// </summary>
        public void setNonStrokingColor(RenderingContext rc, FOColour color)
        {
            if (color == null)
            {
                return;
            }
            if (_current_non_stroking_color == null || !_current_non_stroking_color.Equals(color))
            {
                PDFColorFactory.insertColorInstruction(rc, color, _nonstrokingBytes);
                _current_non_stroking_color = color;
            }           
        }



        /// <summary>
        /// Same rule as setNonStrokingColor, using the stroking operator bytes and the stroking
        /// cache.
        /// </summary>
        public void setStrokingColor(RenderingContext rc, FOColour color)
        {
            if (color == null)
            {
                return;
            }
            if (_current_stroking_color == null || !_current_stroking_color.Equals(color))
            {
                PDFColorFactory.insertColorInstruction(rc, color, _strokingBytes);

                _current_stroking_color = color;
            }
        }

        /// <summary>
        /// Sets both caches and pushes them as a base stack entry, so a pop without a matching push
        /// restores this colour rather than null.
        /// </summary>
        protected void setDefaultColor(FOColour color)
        {
            _defaultColor = color;
            _current_stroking_color = color;
            _current_non_stroking_color = color;
            pushColors();
        }

        #endregion setColour

        /// <summary>
        /// Clearing the caches makes the next setStrokingColor and setNonStrokingColor calls write
        /// their colour even if it equals the last one written.
        /// </summary>
        public void forceWritingOfFirstColor()
        {

            _current_non_stroking_color = null;
            _current_stroking_color = null;
        }



    }



    #endregion

    #region TextStateCYMK



    /// <summary>
    /// Uses the CMYK colour operators and sets no default colour, so both colour caches start null
    /// and the first colour set is always written.
    /// </summary>
    internal class TextStateCYMK:TextState
    {
        public TextStateCYMK()
            :base(ColorIndependentCodes.SET_NON_STROKING_CMYK,ColorIndependentCodes.SET_STROKING_CMYK)
        {           
        }
    }

    #endregion

    #region TextStateRGB

    /// <summary>
    /// Uses the RGB colour operators and starts with black cached and pushed, so a first request
    /// for a colour equal to black writes nothing until forceWritingOfFirstColor clears the cache.
    /// </summary>
    internal class TextStateRGB:TextState
    {
        public TextStateRGB()
            : base(ColorIndependentCodes.SET_NON_STROKING_RGB, ColorIndependentCodes.SET_STROKING_RGB_CR)
        {
            setDefaultColor(ColorFactory.make("black"));
        }
    }

    #endregion


}
