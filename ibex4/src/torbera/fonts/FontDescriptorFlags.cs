namespace torbera.fonts {
   /// <summary>
   /// Bit values for the PDF font descriptor Flags entry. Each constant is a
   /// single bit and can be combined with OR.
   /// </summary>
   internal class FontDescriptorFlags {
      public static readonly int FLAGS_FIXEDWIDTH=1 ;
      public static readonly int FLAGS_SERIF=1<<1;
      //Symbolic = Not Standard Encoding
      //Nonsymbolic = Standard Encoding
      public static readonly int FLAGS_SYMBOLIC=1<<2;
      public static readonly int FLAGS_SCRIPT=1<<3;
      public static readonly int FLAGS_ABOBEROMAN=1<<5;
      public static readonly int FLAGS_ITALIC=1<<6;
      public static readonly int FLAGS_ALLCAPS=1<<16;
      public static readonly int FLAGS_SMALLCAPS=1<<17;
      public static readonly int FLAGS_FORCEBOLDATSMALLSIZES=1<<18;
   }
}
