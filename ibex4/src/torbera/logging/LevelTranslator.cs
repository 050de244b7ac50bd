/*
 * Maps each logging Level to the lowercase word used in log output. NO_LEVEL, and any value
 * without its own case, maps to an empty string.
 */
using System;

namespace torbera.logging
{
    internal class LevelTranslator
    {
        public static String translate(Level level)
        {
            switch (level)
            {
                case (Level.SEVERE):
                    return "severe";
                case (Level.WARNING):
                    return "warning";
                case (Level.INFO):
                    return "info";
                case (Level.CONFIG):
                    return "config";
                case (Level.FINE):
                    return "fine";
                case (Level.FINER):
                    return "finer";
                case (Level.FINEST):
                    return "finest";
                case (Level.NO_LEVEL):
                    return "";
                default:
                    return "";
            }
        }
    }
}
