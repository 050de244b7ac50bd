/*
 * Compound space property made of minimum, maximum and optimum lengths plus retain and precedence
 * parts. The constructor creates and initialises each part, giving the three lengths the same
 * percentage reference. setSpecified spreads one value to the base and the lengths, get picks a
 * part by numeric id, and postSetSortingOfMinOptMax adjusts the optimum.
 */
using System;
using xslfo;
using torbera.exceptions;
using xslfo.renderer;
using xslfo.properties.generated;
using xslfo.constants;

namespace xslfo.properties.compound
{
  internal abstract class Space : Property
  {
    private SpaceMinimumProperty _minimum;
    private SpaceMaximumProperty _maximum;
    private SpaceOptimumProperty _optimum;
    private SpaceRetainProperty _conditionality;
    private SpacePrecedenceProperty _precedence;

    public Space(RenderingContext rc, ePercentRefersTo refers) : base(rc)
    {
      _minimum = new SpaceMinimumProperty(rc);
      _minimum.setRefersTo(refers);
      _minimum.initialise(rc);

      _maximum = new SpaceMaximumProperty(rc);
      _maximum.setRefersTo(refers);
      _maximum.initialise(rc);

      _optimum = new SpaceOptimumProperty(rc);
      _optimum.setRefersTo(refers);
      _optimum.initialise(rc);

      _conditionality = new SpaceRetainProperty(rc);
      _conditionality.initialise(rc);

      _precedence = new SpacePrecedenceProperty(rc);
      _precedence.initialise(rc);
    }

    public override void dumpAttributes()
    {
      _minimum.dumpAttributes();
      _optimum.dumpAttributes();
      _maximum.dumpAttributes();
      _conditionality.dumpAttributes();
      _precedence.dumpAttributes();
    }

    public Property getMimimum()
    {
      return _minimum;
    }

    public Property getMaximum()
    {
      return _maximum;
    }

    public Property getOptimum()
    {
      return _optimum;
    }

    public override Property get(int id)
    {
      switch (id) {
        case 281:
          return _minimum;
        case 282:
          return _maximum;
        case 283:
          return _optimum;
        case 284:
          return _conditionality;
        case 193:
          return _precedence;
        default:
          // Any id other than the five handled above throws rather than returning null.
          throw new TORBERAException("No such attribute '" + id + "'");
      }
    }

    public override void setSpecified(RenderingContext rc, String s)
    {
      // The retain and precedence parts are left alone, so a single value like "6pt" sets only the
      // base and the three lengths.
      base.setSpecified(rc, s);
      _minimum.setSpecified(rc, s);
      _maximum.setSpecified(rc, s);
      _optimum.setSpecified(rc, s);
    }

    public override void postSetSortingOfMinOptMax(RenderingContext rc, Property wasJustSet)
    {
      try {
        // Any exception from these reads or from the reset is caught and ignored, so a failed
        // adjustment leaves the components as they stood.
        _minimum.getString(null);
        String opt = _optimum.getString(null);
        String max = _maximum.getString(null);
        // The optimum takes the maximum's string only when the maximum was just set, the optimum
        // reads exactly "0" and the new maximum is negative. For example, max "-3pt" with opt "0"
        // makes opt "-3pt".
        if (!Object.ReferenceEquals(wasJustSet, _optimum) && Object.ReferenceEquals(wasJustSet, _maximum)
            && "0".Equals(opt) && max != null && max.StartsWith("-")) {
          _optimum.setSpecified(rc, max);
        }
      }
      catch (Exception) {
      }
    }
  } // class Space
} // namespace xslfo.properties.compound
