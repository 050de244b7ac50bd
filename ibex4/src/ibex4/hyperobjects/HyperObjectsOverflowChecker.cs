/*
 * Logs INFO-level reports on blocks flagged with ibex-warn-on-overflow once a region's columns are
 * formatted. checkOverflowAndLog walks each span of the main reference area. checkSRA collects,
 * per column, the depth of each flagged block with an id, plus the overflow depth of any block
 * with an id in the page's overflow list. For each id not seen before it logs region details and
 * per-column depths, then compares the total with the block's specified height.
 * _ids_already_reported lasts as long as the instance, which stops the same id being reported
 * again in later calls.
 */
namespace ibex4.hyperobjects
{
    using System;
    using System.Collections;

    using ibex4.formattingobjects;
    using ibex4.renderer;
    using ibex4.regions;
    using ibex4.properties;
    using ibex4.collections;
    using ibex4.logging;
    using ibex4.constants;
    using ibex4.logical;
    using ibex4.utils.helpers;

    /// <summary>This class can check a page in a synthesized document tree to see if
    /// any blocks (or block-level tables) have overflowed. When overflow occurs, the depths of
    /// blocks which have been specified with the ibex made up keyword attribute
    /// <tt>ibex-warn-on-overflow="true"</tt>, plus the depths of any out of flow blocks that overflowed,
    /// are logged in order to alert the author of the document.
    /// All the logging actions taken by this class are done at INFO level.
    /// </summary>
    class HyperObjectsOverflowChecker
    {
        /// <summary>
        /// True only when the block is flagged and also has an id and an explicit
        /// block-progression-dimension, the height that the comparison in checkSRA needs.
        /// </summary>
        private bool logOverflowOnThisBlock(BlockLevelNode block)
        {
            if ("true".Equals(block.getSpecified(Ids.IBEX_WARNING_ON_OVERFLOW)) &&
                block.getHasProperty(Ids.ID) &&
                block.getHasProperty(Ids.BLOCK_PROGRESSION_DIMENSION)
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Divides by 1000 to get points, then converts at 2.54/72 cm per point and rounds to two
        /// decimals; e.g. 720000 gives 720 pt and 25.4 cm.
        /// </summary>
        private double roundedCmFromMps(int mps)
        {
            return Math.Round( (mps / 1000.0d) * 0.035277776420116425, 2);
        }

        /// <summary>
        /// Same conversion for a value already in points, e.g. 50 pt gives 1.76 cm.
        /// </summary>
        private double roundedCmFromPts(float pts)
        {
            return Math.Round( pts * 0.035277776420116425 , 2);
        }

        /// <summary>
        /// Uses unknown when the block has no id; region lines are logged only for a non-null
        /// region, and the master name only when a containing page sequence exists.
        /// </summary>
        private void logRegionHeight(FORegion region, BlockLevelNode block)
        {
            string id = block.getId();
            if (id == null)
                id = "unknown";
            Logger logger = Logger.getLogger();
            logger.info("ibex-warn-on-overflow: formatting object id=\"" + id + "\"");
            if (region != null)
            {
                // Integer division drops fractions of a point in the pts figure, while the cm
                // figure is computed from the full value.
                logger.info("ibex-warn-on-overflow: containing region column height=" + (region.allocation_block_progression_dimension / 1000) + "pts(" + roundedCmFromMps(region.allocation_block_progression_dimension) + "cm)");
                logger.info("ibex-warn-on-overflow: name of containing region=\"" + region.getName() + "\"");
                ObjectWithAttributes container1 = region.getContainingPageSequence();
                if (container1 != null)
                {
                    logger.info("ibex-warn-on-overflow: name of containing page master=\"" + container1.get(Ids.MASTER_REFERENCE).getString(container1) + "\"");
                }
            }
 
        }

        /// <summary>Instance data member</summary>
        private GenericList _ids_already_reported = new GenericList();
 
 
        /// <summary>Checks every span of the region's main reference area and logs the blocks
        /// marked with ibex-warn-on-overflow that have overflowed. Each block id is reported only once.
        /// </summary>
        /// <param name="region">contains the column currently being formatted, which might not be the last column on the page</param>
        /// <param name="overflow_blocks">contains the overflow blocks from all columns in the page</param>
        public void checkOverflowAndLog(RenderingContext rc, FORegion region, GenericList overflow_blocks)
        {
            // A missing or empty main reference area leaves nothing to check.
            MainReferenceArea mainRefArea = region.getMainReferenceArea();
            if (mainRefArea == null)
            {
                return;
            }

            if (mainRefArea.empty())
            {
                return;
            }
            
            foreach(SpanReferenceArea sra in mainRefArea)
            {
                checkSRA(rc, region, sra, overflow_blocks);
            }
        
        }



       /// <summary>
       /// Column numbers restart at 1 for each span, and both maps are built fresh per span, keyed
       /// by block id.
       /// </summary>
       private void checkSRA(RenderingContext rc, FORegion region, SpanReferenceArea sra, GenericList overflow_blocks)
        {
            if (sra.empty())
            {
                return;
            }
            GenericMap column_depths_for_block_wth_id = new GenericMap();
            GenericMap overflow_depth_for_block_with_id = new GenericMap();
            // Overflow blocks without an id property or with an empty id cannot be matched to
            // column entries and are skipped; a later block with the same id replaces the stored
            // depth.
            if (!GenericList.empty(overflow_blocks))
            {
                foreach (BlockLevelNode blockLevelNode in overflow_blocks)
                {
                    if (!blockLevelNode.getHasProperty(Ids.ID))
                        continue;
                    string id = blockLevelNode.getId();
                    if (StringHelper.empty(id))
                        continue;
                    overflow_depth_for_block_with_id[id] = blockLevelNode.allocation_block_progression_dimension;
                }
            }
                    
            int column_count = 1;

            foreach(NormalFlowReferenceArea nfra in sra)
            {
                // id holds the ibex-warn-on-overflow value and id2 the block id; blocks with an
                // empty id2 are skipped before the flag is tested.
                foreach (BlockLevelNode bln in nfra)
                {
                    string id = bln.get(Ids.IBEX_WARNING_ON_OVERFLOW).getSpecifiedWithUnits();
                    string id2 = bln.get(Ids.ID).getSpecifiedWithUnits();
                    if (StringHelper.empty(id2))
                        continue;
                    if ("true".Equals(id))
                    {

                        // Entries are added in column order, so the first element of each list
                        // belongs to the block's first column.
                        GenericList info_for_single_block = (GenericList)column_depths_for_block_wth_id[id2];
                        if (info_for_single_block == null)
                        {
                            info_for_single_block = new GenericList();
                            column_depths_for_block_wth_id[id2] = info_for_single_block;
                        }
                        BlockInColumn blockInColumn = new BlockInColumn();
                        blockInColumn.block = bln;
                        blockInColumn.column_number = column_count;
                        blockInColumn.depth = bln.allocation_block_progression_dimension;
                        info_for_single_block.push_back(blockInColumn);
                    }
                }
                column_count++;
            }


            foreach (DictionaryEntry blockInformationEntry in column_depths_for_block_wth_id)
            {
                string key = (string) blockInformationEntry.Key;
                // The id is checked and recorded before anything is logged, so even a block whose
                // height check logs nothing is not reported again.
                if (_ids_already_reported.contains(key))
                {
                    // We have already told the viewer about an overflow on this ibex block.
                    continue;
                }
                _ids_already_reported.push_back(key);
                GenericList columnDepthsOfSingleBlock = (GenericList) blockInformationEntry.Value;
                // Without an overflow entry the depth stays 0, which selects the specified-height
                // comparison below.
                int overflow_depth = 0;
                if (overflow_depth_for_block_with_id.ContainsKey(key))
                    overflow_depth = (int) overflow_depth_for_block_with_id[key];
                bool overflowBlockComingUp = true;
                BlockLevelNode blockOnFirstColumn = null;
                int cumulativeColumnDepth = 0;
                foreach (BlockInColumn blockInColumn in columnDepthsOfSingleBlock)
                {
                    // Region details are logged once per id, with the first column's block.
                    if (overflowBlockComingUp)
                    {
                        logRegionHeight(region, blockInColumn.block);
                        blockOnFirstColumn = blockInColumn.block;
                        overflowBlockComingUp = false;
                    }
                    double d2 = roundedCmFromMps(blockInColumn.depth);
                    // Running total of the block's depth over the columns of this span, in the
                    // same units as the block-progression-dimension value it is compared with.
                    cumulativeColumnDepth = cumulativeColumnDepth + blockInColumn.depth;
                    Logger.getLogger().info("ibex-warn-on-overflow: depth in column " + blockInColumn.column_number + " (excluding overflow) "
                        + d2 + "cm");
                }
                // If the first-column block lacks an id or an explicit
                // block-progression-dimension, only the per-column depths are logged.
                if (blockOnFirstColumn != null && logOverflowOnThisBlock(blockOnFirstColumn))
                {
                    // The maximum is used if set, otherwise the optimum; when both are auto no
                    // comparison is made.
                    Property pMax = blockOnFirstColumn.get(Ids.BLOCK_PROGRESSION_DIMENSION).get(Ids.MAXIMUM);
                    if (pMax.getIsAuto(blockOnFirstColumn))
                    {
                        pMax= blockOnFirstColumn.get(Ids.BLOCK_PROGRESSION_DIMENSION).get(Ids.OPTIMUM);
                    }
                    if (!pMax.getIsAuto(blockOnFirstColumn))
                    {
                        int pMaxMps = pMax.getMps(blockOnFirstColumn);
                        // A zero or negative limit disables both overflow messages.
                        if (pMaxMps > 0)
                        {
                            // Overflow onto the next page takes precedence over exceeding the
                            // specified height.
                            if (overflow_depth > 0)
                            {
                                float of = overflow_depth;
                                of = of / 1000;
                                Logger.getLogger().info("ibex-warn-on-overflow: block has overflowed onto next page").
                                info("ibex-warn-on-overflow: block has overflowed by " + of + "pts(" + roundedCmFromPts(of) + "cm)");
                            }
                            else if (pMaxMps > 0 && cumulativeColumnDepth > pMaxMps)
                            {
                                // Example: depths 300000 and 250000 with a maximum of 500000 give
                                // 50000, logged as 50pts(1.76cm).
                                float diff = cumulativeColumnDepth - pMaxMps;
                                diff = diff / 1000;
                                Logger.getLogger().info("ibex-warn-on-overflow: block has overflowed specified height ").
                                    info("ibex-warn-on-overflow: block has overflowed by " + diff + "pts(" + roundedCmFromPts(diff) + "cm)");
                            }
                        }
                    }
                }

            }

        }


       /// <summary>
       /// Public static test of the flag alone, without the id and height requirements of
       /// logOverflowOnThisBlock.
       /// </summary>
       public static bool logRegionHeightForThisBlock(BlockLevelNode block)
       {
           if ("true".Equals(block.getSpecified(Ids.IBEX_WARNING_ON_OVERFLOW)))
               return true;
           return false;
       }


    }

}
