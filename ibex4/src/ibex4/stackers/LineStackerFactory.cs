/*
 * Chooses a line stacker for a line from its property with id 107. It returns one of three
 * stackers held by the rendering context.
 */
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.constants;
using ibex4.logging;
using ibex4.stackers;
namespace ibex4.stackers
{
    internal abstract class LineStackerFactory
    {
        public static LineStacker make(RenderingContext rc, FOLine line)
        {
            string type = line.get(107).getString(line);
            if (LineStackingStrategies.FONT_HEIGHT.Equals(type))
                return rc.getLineStacker4FontHeight000();
            if (LineStackingStrategies.LINE_HEIGHT.Equals(type))
                return rc.getLineStacker4LineHeight000();
            if (LineStackingStrategies.MAX_HEIGHT.Equals(type))
                return rc.getLineStacker4MaxHeight000();

            // Any other value, including one that differs only in case, logs a warning and falls
            // back to the max-height stacker.
            Logger.getLogger().warning("element has invalid value for " + Ids.names[107] + " '" + type + "' should be one of (" +
                LineStackingStrategies.FONT_HEIGHT + "," + LineStackingStrategies.LINE_HEIGHT + "," + LineStackingStrategies.MAX_HEIGHT + "), using " + LineStackingStrategies.MAX_HEIGHT);
            return rc.getLineStacker4MaxHeight000();
        }

        protected LineStackerFactory()
        {
        }
    }
}
