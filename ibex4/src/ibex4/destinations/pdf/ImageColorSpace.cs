/*
 * A PDFDictionaryWithStream subtype that adds no members and always passes 0 to the base
 * constructor, so its content and output come entirely from the base class.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.logical;

namespace ibex4.destinations.pdf {
   //**********************************************************************
	//**
	//** Title:        ImageColorSpace
	//**
	//**********************************************************************
   internal class ImageColorSpace : PDFDictionaryWithStream {   
      public ImageColorSpace() 
         : base(0) {
      }
   }
}
