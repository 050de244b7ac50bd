/*
 * Compound properties whose value is a length, or a length or percentage, plus a conditionality
 * sub-property, and keep properties for line, page and column scope. For the three compound
 * classes, get(284) returns the conditionality part, get(285) returns the property itself, and any
 * other id throws. They differ in setSpecified: how the text is parsed and when conditionality is
 * reset to discard. The keep classes differ only in the name they report.
 */
using torbera.exceptions;
using xslfo.constants;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.properties.generated;
using xslfo.renderer;

namespace xslfo.properties.compound {

   internal abstract class LengthConditionalProperty : Property, ACompoundProperty
   {
      /// <summary>
      /// Sub-property ids accepted by get; every other id is an error.
      /// </summary>
      private const int CONDITIONALITY = 284;
      private const int EXPLICIT = 285;

      private LengthConditionalConditionalityProperty _retain;
      
      public LengthConditionalProperty(RenderingContext rc) : base(rc)
      {
         _retain = new LengthConditionalConditionalityProperty(rc);
         _type = ePropertyType.length_conditional;
      }

      /// <summary>
      /// Reports the conditionality part's value as read through its getBool.
      /// </summary>
      public bool retain()
      {
         return _retain.getBool();
      }

      public override Property get(int id)
      {
         switch (id)
         {
            case CONDITIONALITY: return _retain;
            case EXPLICIT: return this;
            default: throw new TORBERAException("No attribute is called '" + this.getName() + "." + id);
         }
      }

      /// <summary>
      /// The base class parses the value first, then conditionality is set to discard on every
      /// call, replacing any earlier conditionality setting.
      /// </summary>
      public override void setSpecified(RenderingContext rc, string s)
      {
         base.setSpecified(rc, s);
         _retain.setSpecified(rc, "discard");
      }
   }


   internal abstract class LengthPercentageConditionalProperty : Property, ACompoundProperty
   {
      private const int CONDITIONALITY = 284;
      private const int EXPLICIT = 285;

      private LengthConditionalConditionalityProperty _retain;
      
      public LengthPercentageConditionalProperty(RenderingContext rc) : base(rc)
      {
         _retain = new LengthConditionalConditionalityProperty(rc);
         _type = ePropertyType.length_percentage_conditional;
      }

      public bool retain()
      {
         return _retain.getBool();
      }

      public override Property get(int id)
      {
         switch (id)
         {
            case CONDITIONALITY: return _retain;
            case EXPLICIT: return this;
            default: throw new TORBERAException("No attribute is called '" + this.getName() + "." + id);
         }
      }

      /// <summary>
      /// Conditionality is reset to discard first, then the text is tried as a length and then as a
      /// percentage. If it is neither, nothing more is set and no error is raised.
      /// </summary>
      public override void setSpecified(RenderingContext rc, string s)
      {
         _retain.setSpecified(rc, "discard");

         if (xslfo.properties.bases.LengthPercentage.setIfLength(this, s))
         {
            return;
         }
         if (xslfo.properties.bases.LengthPercentage.setIfPercentage(this, s))
         {
            return;
         }
      }
   }

   internal abstract class BorderWidthLengthConditionalProperty : Property, ACompoundProperty
   {
      private const int CONDITIONALITY = 284;
      private const int EXPLICIT = 285;

      private LengthConditionalConditionalityProperty _retain;
      
      public BorderWidthLengthConditionalProperty(RenderingContext rc) : base(rc)
      {
         _retain = new LengthConditionalConditionalityProperty(rc);
         _type = ePropertyType.border_width_length_conditional;
      }

      public bool retain()
      {
         return _retain.getBool();
      }

      public override Property get(int id)
      {
         switch (id)
         {
            case CONDITIONALITY: return _retain;
            case EXPLICIT: return this;
            default: throw new TORBERAException("No attribute is called '" + this.getName() + "." + id);
         }
      }

      /// <summary>
      /// The keywords thin, medium and thick are replaced by the user agent's configured widths;
      /// when rc is null the keyword text is passed on unchanged.
      /// </summary>
      public override void setSpecified(RenderingContext rc, string s)
      {
         if("thin".Equals(s))
         {
            if(rc!=null)
            {
               s = rc.getUserAgent().BorderWidthThin;
            }
         }
         else if("medium".Equals(s))
         {
            if(rc!=null)
            {
               s = rc.getUserAgent().BorderWidthMedium;
            }
         }
         else if("thick".Equals(s))
         {
            if(rc!=null)
            {
               s = rc.getUserAgent().BorderWidthThick;
            }
         }

         // Conditionality is reset to discard only when the text was not accepted as a length,
         // because a successful length returns before that line.
         if (xslfo.properties.bases.LengthPercentage.setIfLength(this, s))
         {
            return;
         }
         _retain.setSpecified(rc, "discard");
      }

      /// <summary>
      /// Only the conditionality part is dumped.
      /// </summary>
      public override void dumpAttributes()
      {
        _retain.dumpAttributes();
      }
   }










    /// <summary>
    /// Keep property with an inherited integer value; the text "always" is also recognised.
    /// </summary>
    internal abstract class KeepWithinXXProperty : xslfo.properties.bases.IntegerInherit
    {
        public KeepWithinXXProperty(RenderingContext rc) : base(rc)
       {
       }

       public bool isAlways()
       {
          return "always".Equals(getSpecified());
       }

       /// <summary>
       /// Any value other than auto counts as present.
       /// </summary>
       public bool hasValue()
       {
          return !isAuto();
       }

        /// <summary>
        /// The value "true" is logged as a warning but still passed to the base class unchanged.
        /// </summary>
        public override void setSpecified(RenderingContext rc, string s)
        {
          if("true".Equals(s))
          {
             torbera.logging.Logger.getLogger().warning("a keep-together attribute has a value of 'true'. This should be 'always'");
          }
            base.setSpecified(rc, s);
        }
    }

    /// <summary>
    /// Keep that applies within a line; the three subclasses differ only in the property name they
    /// return.
    /// </summary>
    internal class KeepWithinLineProperty : KeepWithinXXProperty
    {
        public KeepWithinLineProperty(RenderingContext rc) : base(rc) { }
        public static string getPropertyName() { return "within-line"; }
        public override string getName() { return getPropertyName(); }
    }


    internal class KeepWithinPageProperty : KeepWithinXXProperty
    { 
        public KeepWithinPageProperty(RenderingContext rc) : base(rc) { }
        public static string getPropertyName() { return "within-page"; }
        public override string getName() { return getPropertyName(); }
    }

    internal class KeepWithinColumnProperty : KeepWithinXXProperty
    {
        public KeepWithinColumnProperty(RenderingContext rc) : base(rc) { }
        public static string getPropertyName() { return "within-column"; }
        public override string getName() { return getPropertyName(); }
    } 
}
