/*
 * Builds FOFloat blocks and decides how each is attached from the string value of property 135.
 * Only "before" installs a BeforeFloatHandlingStrategy, which then takes over
 * attachChildObjectToParent. "start" and any other value leave no strategy, so attachment falls
 * back to the base block handler; values other than "before" and "start" also log a warning.
 */
namespace xslfo.xml.tags
{
    using System;
    using xslfo.formattingobjects;
    using xslfo.logical;
    using xslfo.utils;
    using torbera.logging;

    internal class FloatTag : AbstractBlockTag
    {

        protected override FOBlock makeBlock(XMLContext context)
        {
            return new FOFloat(context.rc);
        }

        public override bool attachChildObjectToParent(XMLContext context, FOBlock block)
        {
            if (block is FOFloat)
            {
                FOFloat floater = (FOFloat) block;
                FloatHandlingStrategy strategy = floater.getStrategy();
                // With no strategy installed, which is the case for "start" and unsupported
                // values, attachment falls through to the base class.
                if (strategy != null)
                {
                    return strategy.attachChildObjectToParent(context, floater);
                }
            }
            return base.attachChildObjectToParent(context, block);
        }
        protected override void preEnd(XMLContext context, FOBlock block)
        {
            if (block is FOCompositeBlock)
            {
                FOCompositeBlock b = (FOCompositeBlock) block;
                // Any remaining buffered lines are flushed before the float's end is processed.
                b.flushUnformattedLines();
            }
        }
        protected override void checkAttributesAndConfigure(FOBlock block)
        {
            string floatType = block.get(135).getString(block);
            // The comparison is exact and case-sensitive. A null value fails both tests and
            // reaches the warning.
            if ("before".Equals(floatType))
            {
                if (block is FOFloat)
                {
                    FOFloat floater = (FOFloat) block;
                    floater.setStrategy(new BeforeFloatHandlingStrategy());
                }
                return;
            }
            else if ("start".Equals(floatType))
            {
                return;
            }

            Logger.getLogger().warning("The only values of the float attribute which are supported are \"before\" and \"start\" ");
        }
    }
}
