/*
 * A keep property built from three components: within-line, within-column and within-page. The
 * constructor creates all three, sets the property type, then initialises each. setSpecified sends
 * the same string to every component, so a shorthand value such as "always" applies to line,
 * column and page at once. get returns a component by id and throws for any id that is not one of
 * the three, and the getters give typed access to each.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.properties;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.compound
{
    /// <summary>
    /// Summary description for KeepInherit.
    /// </summary>
   abstract class KeepInherit : StringProperty
    {
        KeepWithinLineProperty _withinLine;
        KeepWithinColumnProperty _withinColumn;
        KeepWithinPageProperty _withinPage;

        override public Property get(short id)
        {
            switch (id)
            {
                case Ids.WITHIN_COLUMN: return _withinColumn;
                case Ids.WITHIN_LINE: return _withinLine;
                case Ids.WITHIN_PAGE: return _withinPage;
            }
            // Reached only when no case returns; the id appears as a number in the message.
            throw new IbexException("No such attribute '" + id + "'");
        }

        public KeepInherit(RenderingContext rc)
                : base(rc)
        {
            _withinLine = new KeepWithinLineProperty(rc);
            _withinColumn = new KeepWithinColumnProperty(rc);
            _withinPage = new KeepWithinPageProperty(rc);
            _type = ePropertyType.keep;

            _withinLine.initialise(rc);
            _withinColumn.initialise(rc);
            _withinPage.initialise(rc);
        }

        public override void setSpecified(RenderingContext rc,string s)
        {
            _withinLine.setSpecified(rc, s);
            _withinPage.setSpecified(rc, s);
            _withinColumn.setSpecified(rc, s);
        }

        public KeepWithinLineProperty getWithinLine()
        {
            return _withinLine;
        }
        public KeepWithinColumnProperty getWithinColumn()
        {
            return _withinColumn;
        }
        public KeepWithinPageProperty getWithinPage()
        {
            return _withinPage;
        }

    }
}
