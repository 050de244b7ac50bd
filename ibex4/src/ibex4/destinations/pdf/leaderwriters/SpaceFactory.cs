/*
 * Supplies the leader settings for a leader drawn with spaces. The character and the spacing come
 * straight from the rendering context's settings, and makeDotImpl wraps the font size and page in
 * a new PCDATA.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf.leaderwriters {
    internal class SpaceFactory : LeaderFactory {

        public override PCDATA makeDotImpl(RenderingContext rc, float font_size, ibex4.logical.LogicalPage page) {
            PCDATA pcdata = new PCDATA(rc, font_size, page);
            return pcdata;
        }

        public override char getCharacter(RenderingContext rc) {
            return rc.Settings.LeaderSpace;
        }

        public override float getSpacing(RenderingContext rc) {
            return rc.Settings.LeaderSpaceSpacing;
        }

    }

}
