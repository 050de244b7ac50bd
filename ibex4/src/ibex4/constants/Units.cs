/*
 * Unit suffixes of length values: centimetres, pixels, inches, millimetres, points, em, picas and
 * percent. PERCENT is one character and the rest are two, e.g. in "12pt" the unit is the last two
 * characters, but in "50%" only the last one.
 */
namespace ibex4.constants {

   //**********************************************************************
	//**
	//** Title:        Units
	//** Description:  Specification units
	//**
	//**********************************************************************
   internal class Units {
      public const string CM        =  "cm";
      public const string PX        =  "px";
      public const string IN        =  "in";
      public const string MM        =  "mm";
      public const string PT        =  "pt";
      public const string PERCENT   =  "%";
      public const string EM        =  "em";
      public const string PC        =  "pc";
   }
}
