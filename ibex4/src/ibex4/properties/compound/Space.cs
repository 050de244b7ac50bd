/*
 * Compound space property made of minimum, optimum, maximum, conditionality and precedence parts.
 * A single specified value is copied into all three length parts. get(id) returns one part by id.
 * After the maximum is set, postSetSortingOfMinOptMax can carry a negative maximum over to an
 * optimum of zero.
 */
using System;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.logical;
using ibex4.constants;
using ibex4.exceptions;

namespace ibex4.properties.compound
{
    internal abstract class Space : Property
    {
        /// <summary>
        /// The three length parts share the percent reference given to the constructor.
        /// </summary>
        SpaceMinimumProperty _minimum;
        SpaceMaximumProperty _maximum;
        SpaceOptimumProperty _optimum;
        SpaceRetainProperty _conditionality;
        SpacePrecedenceProperty _precedence;

        /// <summary>
        /// Each part is given its reference before initialise, so its defaults are interpreted with
        /// the right percent base.
        /// </summary>
        public Space(RenderingContext rc, ePercentRefersTo refers) : base(rc)
        {
            _minimum = new SpaceMinimumProperty(rc); _minimum.setRefersTo(refers); _minimum.initialise(rc);
            _maximum = new SpaceMaximumProperty(rc); _maximum.setRefersTo(refers); _maximum.initialise(rc);
            _optimum = new SpaceOptimumProperty(rc); _optimum.setRefersTo(refers); _optimum.initialise(rc);

            _conditionality = new SpaceRetainProperty(rc); _conditionality.initialise(rc);
            _precedence = new SpacePrecedenceProperty(rc); _precedence.initialise(rc);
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

        /// <summary>
        /// Ids outside the five parts throw an IbexException.
        /// </summary>
        public override Property get(short id)
        {

            switch (id)
            {
                case Ids.MINIMUM: return _minimum;

                case Ids.MAXIMUM: return _maximum;

                case Ids.OPTIMUM: return _optimum;

                case Ids.CONDITIONALITY: return _conditionality;

                case Ids.PRECEDENCE: return _precedence;
            }

            throw new IbexException("No such attribute '" + id + "'");
        }

        /// <summary>
        /// A single value such as "6pt" sets the minimum, optimum and maximum alike.
        /// </summary>
        public override void setSpecified(RenderingContext rc, string s)
        {
            base.setSpecified(rc, s);

            _minimum.setSpecified(rc, s);
            _maximum.setSpecified(rc, s);
            _optimum.setSpecified(rc, s);
        }

        /// <summary>
        /// Any exception from reading or setting the parts is caught and ignored.
        /// </summary>
        public override void postSetSortingOfMinOptMax(RenderingContext rc, Property wasJustSet)
        {
            try
            {
                _minimum.getString(null);

                string _opt = _optimum.getString(null);
                string _max = _maximum.getString(null);

                // This only applies when the part just set was the maximum.
                if (wasJustSet != _optimum && wasJustSet == _maximum)
                {
                    // For example, with optimum "0" and maximum "-3pt" the optimum becomes "-3pt".
                    if ("0".Equals(_opt) && _max != null && _max.StartsWith("-"))
                    {
                        _optimum.setSpecified(rc, _max);
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
