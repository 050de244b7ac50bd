using ibex4.collections;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.renderer;
using ibex4.svg.paths;

using ibex4.svg.brushes;
using ibex4.svg.nodewriters;
using ibex4.color;

namespace ibex4.svg.nodes
{
    internal class PathNode : Node, IMarkerHost
    {
        private IbexGraphicsPath _graphics_path;

        /// <summary>
        /// The path is built lazily on first use and cached. The renderer argument is null because
        /// only geometry is needed.
        /// </summary>
        private void buildGraphicsPath()
        {
            if (_graphics_path == null)
            {
                _graphics_path = new PathNodeWriter().getGraphicsPath(null, this);
            }
        }

        public override string getTypeName()
        {
            return "path";
        }
        /// <summary>
        /// Returns null for an empty path, so callers must check before placing a marker.
        /// </summary>
        public SvgPoint getMarkerPlacementPoint(RenderingContext rc, marker_position position)
        {
            buildGraphicsPath();
            if(_graphics_path.empty())
                return null;
            return _graphics_path.getMarkerPlacementPoint(position);
        }
        public float getOrientEndAngle()
        {
            buildGraphicsPath();
            if (_graphics_path.size() < 2)
            {
                Logger.getLogger().info("getOrientEndAngle failed, path has < 2 points");
                return 0;
            }

            // Inkscape creates paths with loads of
            // {p}{l} events, do *not* make these the
            // start and finish of the path!!!
            // In theory we'd check the path being
            // parsed before we are presented it here -
            // since we don't have that level of control
            // we'll hack a bit and check here to make sense
            // of the path-data!!!
            //
            // Get last valid point (GPClosePath point doesn't count)
            //
            GenericList parts = _graphics_path.getParts();
            IGetFinalPoint lastptn = null;
            // this is the preceding IGetFinalPoint node to lastpt
            IGetFinalPoint preceedptn = null;
            // Walks backwards from the end, skipping close-path parts. It takes the last two parts
            // that have a final point, so trailing no-op segments do not decide the direction.
            for (int i = parts.size() - 1; i >= 0; i--)
            {
                GPPart aa = (GPPart)parts.getAt(i);
                if (aa is GPClosePath)
                    continue;
                if (aa is IGetFinalPoint)
                {
                    if (lastptn == null)
                    {
                        lastptn = (IGetFinalPoint)aa;
                        continue;
                    }
                    else if (preceedptn == null)
                    {
                        preceedptn = (IGetFinalPoint)aa;
                        break;
                    }
                }
            }
            // Every failure logs and returns 0, so the marker is drawn unrotated instead of the
            // call throwing.
            if (lastptn == null || preceedptn == null)
            {
                Logger.getLogger().info("getOrientEndAngle failed, could not get 2 points");
                return 0;
            }

            SvgPoint stpt = lastptn.getFinalPoint();
            SvgPoint finpt = preceedptn.getFinalPoint();
            if (stpt == null || finpt == null)
            {
                Logger.getLogger().info("getOrientEndAngle failed, could not get x/y for 2 points");
                return 0;
            }
            float startx = stpt.x;
            float finishx = finpt.x;
            float starty = stpt.y;
            float finishy = finpt.y;
            // The angle runs from the preceding point to the last point, which is the direction of
            // travel at the end of the path.
            return getAngleFrom2Points(finpt, stpt);
        }
        public float getOrientStartAngle()
        {
            buildGraphicsPath();
            if (_graphics_path.size() < 2)
            {
                Logger.getLogger().info("getOrientStartAngle failed, path has < 2 points");
                return 0;
            }

            // Inkscape creates paths with loads of
            // {p}{l} events, do *not* make these the
            // start and finish of the path!!!
            // In theory we'd check the path being
            // parsed before we are presented it here -
            // since we don't have that level of control
            // we'll hack a bit and check here to make sense
            // of the path-data!!!
            //
            GenericList parts = _graphics_path.getParts();
            IGetFinalPoint lastpt = null;
            IGetFinalPoint preceedpt = null;
            // Walks forwards and takes the first two parts that have a final point; the angle runs
            // from the first to the second.
            for (int i = 0; i < parts.size(); i++)
            {
                GPPart aa = (GPPart)parts.getAt(i);
                if (aa is IGetFinalPoint)
                {
                    if (lastpt == null)
                    {
                        lastpt = (IGetFinalPoint)aa;
                        continue;
                    }
                    else if (preceedpt == null)
                    {
                        preceedpt = (IGetFinalPoint)aa;
                        break;
                    }
                }
            }
            if (lastpt == null || preceedpt == null)
            {
                Logger.getLogger().info("getOrientStartAngle failed, could not get 2 points");
                return 0;
            }

            SvgPoint stpt = lastpt.getFinalPoint();
            SvgPoint finpt = preceedpt.getFinalPoint();
            if (stpt == null || finpt == null)
            {
                Logger.getLogger().info("getOrientStartAngle failed, could not get x/y for 2 points");
                return 0;
            }
            return getAngleFrom2Points(stpt, finpt);
        }

        public override bool getSupportsTransform()
        {
            return true;
        }
    }
}
