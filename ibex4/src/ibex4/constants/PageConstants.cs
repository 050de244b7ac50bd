namespace ibex4.constants {
   //**********************************************************************
	//**
	//** Title:        PageConstants
	//** Description:  Containes constants for indexing in media arrays
	//**
	//**********************************************************************
   internal class PageConstants {
      /// <summary>
      /// Indices into four-element rectangle arrays in the order lower-left x, lower-left y,
      /// upper-right x, upper-right y. A 612 by 792 page is therefore [0, 0, 612, 792].
      /// </summary>
      public const int LOWER_LEFT_X = 0;
      public const int LOWER_LEFT_Y = 1;
      public const int UPPER_RIGHT_X = 2;
      public const int UPPER_RIGHT_Y = 3;
   }
}
