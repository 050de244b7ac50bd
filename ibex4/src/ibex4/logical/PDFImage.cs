/*
 * Holds the values for one PDF image, an image object or an image mask: pixel size, Mps size, bits
 * per component, color space as both an int code and a Name, filter and raw bytes. Setters store
 * values as given; setName also builds the PDF Name, and the pixel setters also set the Mps size
 * to pixels times 1000. A caller fills the object through the setters and output code reads it
 * back through the getters.
 */
using System;

using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.logging;

namespace ibex4.logical{
   //**********************************************************************
	//**
	//** Title:        PDFImage
	//** Description:  Holds values that go into a PDF /Image which is
    //**                either a PDF Image XObject or a PDF Image Mask
	//**
	//**********************************************************************
   internal  class PDFImage 
   {
      /// <summary>
      /// A public field created empty with each instance, so callers add entries directly rather
      /// than through a setter.
      /// </summary>
      public PDFDictionary specificDictionary = new PDFDictionary();
      private int  widthMps, heightMps;
      private int  widthPixels, heightPixels;
      private int  bitsPerComponent;
      private int  colorSpace;
      private String name;
      private String fileName;      
      private Name pdfName;
      private Name colorSpaceName;  // relates to colorSpace variable
      private byte[] data;
      private Name filter;

      public PDFImage() {}

      public void setColorSpaceName(Name n) {
         colorSpaceName = n;
      }

      public Name getColorSpaceName() {
         return colorSpaceName;
      }

      /// <summary>
      /// The array is stored by reference, so later changes the caller makes to it show up in
      /// getData.
      /// </summary>
      public void setData(byte[] d) {
         data = d;
      }

      public void setName(String s) {
         name = s;
         // pdfName is built from the same string, so getPDFName returns null until setName runs
         // and a new Name on every later call.
         pdfName = new Name(name);
      }

      public void setFileName(String s) {
         fileName = s;
      }

      public String getName() {
         return name;
      }

      public int getWidthMps() {
         return widthMps;
      }

      public int getHeightMps() {
         return heightMps;
      }

      public int getBitsPerComponent() {
         return bitsPerComponent;
      }

      /**
       * Method setHeightPixels
       *
       * @param  h pixels
       */
      public void setHeightPixels(int h) {
         heightPixels = h;
         // Mps height is pixels times 1000, e.g. 480 pixels give 480000; a later setHeightMps
         // overrides it without touching heightPixels, and more than 2147483 pixels overflows int.
         setHeightMps(h*1000);
      }

      /**
       * Method setWidthPixels
       *
       * @param  w pixels
       */
      public void setWidthPixels(int w) {
         widthPixels = w;
         // Same scaling for width: 640 pixels give 640000; this call overwrites any Mps width set
         // earlier, so call setWidthMps afterwards if a different value is wanted.
         setWidthMps(w*1000);
      }

      public void setHeightMps(int h) {
         heightMps = h;
      }

      public void setWidthMps(int w) {
         widthMps = w;
      }

      public int getHeightPixels() {
         return heightPixels;
      }

      public int getWidthPixels() {
         return widthPixels;
      }

      public byte[] getData() {
         return data;
      }

      public void setFilter(Name f) {
         filter = f;
      }

      public Name getFilter() {
         return filter;
      }

      public void setColorSpace(int i) {
         // The int code is set apart from colorSpaceName, so nothing here keeps the two in step.
         colorSpace = i;
      }
      
      public int getColorSpace()
      {
         return colorSpace;
      }

      public void setBitsPerSample(int n) {
         // setBitsPerSample writes the field that getBitsPerComponent reads; the names differ but
         // the value is the same.
         bitsPerComponent = n;
      }
	
      public Name getPDFName() {
         return pdfName;
      }
   }
}
