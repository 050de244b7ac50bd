/*
 * Turns an SVG path element's d attribute into an IbexGraphicsPath. getGraphicsPath sets the fill
 * rule and splits the data in front of command letters. For each segment it reads the command
 * character and uses getCoords to parse the numbers that follow. It replays those numbers as path
 * calls in groups of 1, 2, 4, 6 or 7, depending on the command; uppercase forms are absolute and
 * lowercase forms pass a relative flag. The following segment is also parsed ahead, so a
 * close-path command can see the next command and its numbers. Unknown commands are logged and
 * skipped.
 */
using System;
using ibex4.regularex;
using ibex4.svg.nodes;
using ibex4.svg.paths;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.renderer;
using ibex4.logging;

namespace ibex4.svg.nodewriters
{
    /// <summary>
    /// Builds the graphics path of an svg path element.
    /// </summary>
    class PathNodeWriter: NodeWriter
    {
        /// <summary>
        /// parses the coordinates that follow the command of a path segment
        /// </summary>
        /// <param name="segment">segment string</param>
        /// <returns>the coordinates of the segment</returns>
        private float[] getCoords(string segment)
        {
            // A segment with nothing after its command letter yields this empty array, so the
            // command's loop runs zero times.
            float[] buffer = new float[0];
            segment = StringHelper.sub(segment, 1);
            segment = segment.Trim();
            
            if (segment.Length > 0)
            {
                // Commas at either end are removed, so a comma right after the command letter, or
                // a trailing one, does not reach the tokeniser.
                segment = segment.Trim(',');
                // we have an arglist to parse
                if (segment.Length > 0)
                {
                    string[] args;
                    args = RegexWrapper.getTokens(segment);
                    // One float per token, in order. Each command's loop then steps through this
                    // array by its own argument count.
                    buffer = new float[args.Length];
                    for (int n = 0; n < args.Length; n++)
                    {
                        buffer[n] = SvgRect.parseToFloat(args[n]);
                    }
                }
            }

            return buffer;
        }
        
        /// <summary>
        /// get a IbexGraphicsPath
        /// </summary>
        /// <returns>IbexGraphicsPath object</returns>
        public override IbexGraphicsPath getGraphicsPath(RenderingContext rc, ibex4.svg.nodes.Node node)
        {
            IbexGraphicsPath gp = new IbexGraphicsPath();
			
            // Only the exact values nonzero and evenodd reach setFillRule. Any other value,
            // including the non-zero fallback, leaves the path's fill rule untouched.
            string frule = node.getString("fill-rule", "non-zero");
            if (frule == "nonzero" || frule == "evenodd")
            {
                gp.setFillRule(frule);
            }
			
            string path = node.getString("d");
            // A missing or empty d returns an empty path that still carries the fill rule.
            if (path == null || path.Length == 0)
            {
                return gp;
            }

            // The lookahead splits before every letter except E and e, so an exponent such as
            // 1.5e3 stays inside its number. For example, M10 20L30 40Z gives M10 20, L30 40 and
            // Z.
            string[] ptsArray = RegexWrapper.SplitString(path, @"(?=[A-DF-Za-df-z])");

            for (int a = 0; a < ptsArray.Length; a++)
            {
                string segment = ptsArray[a];
                // Empty pieces from the split and pieces holding only whitespace are skipped.
                if (segment.Length < 1)
                {
                    continue;
                }
                segment = segment.Trim();

                if (segment.Length == 0)
                {
                    continue;
                }

                char cmd = segment[0];
                float[] buffer = getCoords(segment);
                int buflen = buffer.Length;

                // Look-ahead values for close-path. At the last segment, or when the next piece is
                // blank, nextCmd stays a space, nextBuffer null and nextBuffLen 0.
                string nextSegment = "";
                char nextCmd = ' ';
                float[] nextBuffer = null;
                int nextBuffLen = 0;
				
                if (a + 1 < ptsArray.Length)
                {
                    nextSegment = ptsArray[a + 1];
                    if (nextSegment.Length >= 1)
                    {
                        nextSegment = nextSegment.Trim();
						
                        if (nextSegment.Length > 0)
                        {
                            nextCmd = nextSegment[0];
                            nextBuffer = getCoords(nextSegment);
                            nextBuffLen = nextBuffer.Length;
                        }
                    }
                }

                switch (cmd)
                {
                    //        uppercase command -> coordinates absolute
                    case 'M':
                        // The first pair of an M is a move and every further pair is a line. For
                        // example, M0 0 10 0 10 10 gives a move to (0,0), then lines to (10,0) and
                        // (10,10).
                        for (int i = 0; i < buflen; i += 2)
                        {
                            if (i == 0)
                            {
                                gp.moveTo( buffer[i], buffer[i+1], false);
                            }
                            else
                            {
                                gp.lineTo( buffer[i], buffer[i+1], false);
                            }
                        }
                        break;
                    case 'C':
                        // Each C uses six numbers: first control, second control, end point. The
                        // end point is passed first, so C1 2 3 4 5 6 passes (5,6), (1,2), (3,4).
                        for (int i = 0; i < buflen; i += 6)
                        {
                            // FO arg order
                            SvgPoint pt1c = new SvgPoint( buffer[i + 4], buffer[i + 5] );
                            SvgPoint pt1e = new SvgPoint( buffer[i], buffer[i + 1] );
                            SvgPoint pt2e = new SvgPoint( buffer[i + 2], buffer[i + 3] );
                            gp.curveToCubic(pt1c, pt1e, pt2e, false);
                        }
                        break;
                    // Both cases share one branch and ignore their own numbers. closePath gets the
                    // look-ahead command and coordinates instead.
                    case 'Z':
                    case 'z':
                        // no relevant relative Z (= no change)
                        gp.closePath(nextCmd, nextBuffer, nextBuffLen);
                        break;
                    case 'L':
                        for (int i = 0; i < buflen; i += 2)
                        {
                            gp.lineTo( buffer[i], buffer[i+1], false);
                        }
                        break;
                    case 'H':
                        // H and V take one number per step, so every value becomes its own
                        // horizontal or vertical line.
                        for (int i = 0; i < buflen; i++)
                        {
                            gp.lineToHorizontal( buffer[i], false );
                        }
                        break;
                    case 'V':
                        for (int i = 0; i < buflen; i++)
                        {
                            gp.lineToVertical( buffer[i], false );
                        }
                        break;
                    case 'S':
                        // Each S uses four numbers, control then end, and passes the end point
                        // first. S1 2 3 4 calls curveToCubicSmooth(3, 4, 1, 2).
                        for (int i = 0; i < buflen; i += 4)
                        {
                            gp.curveToCubicSmooth( buffer[i + 2], buffer[i + 3],
                                buffer[i], buffer[i + 1] );
                        }
                        break;
                    case 'Q':
                        // Each Q uses four numbers, control then end. pt1c holds the end pair, so
                        // Q1 2 3 4 passes (3,4) then (1,2).
                        for (int i = 0; i < buflen; i += 4)
                        {
                            SvgPoint pt1c = new SvgPoint( buffer[i + 2], buffer[i + 3] );
                            SvgPoint pt1e = new SvgPoint( buffer[i], buffer[i + 1] );
                            gp.curveToQuadratic( pt1c, pt1e );
                        }
                        break;
                    case 'T':
                        // T takes one end point per pair of numbers.
                        for (int i = 0; i < buflen; i += 2)
                        {
                            gp.curveToQuadraticSmooth( buffer[i], buffer[i + 1] );
                        }
                        break;
                    case 'A':
                        // uppercase command -> coordinates are absolute
                        for (int i = 0; i + 6 < buflen; i += 7)
                        {
                            gp.ellipticArc(buffer[i + 5], buffer[i + 6], buffer[i], buffer[i + 1], buffer[i + 2], buffer[i + 3] != 0, buffer[i + 4] != 0);
                        }
                        break;
                    case 'a':
                        // lowercase command -> coordinates are relative
                        for (int i = 0; i + 6 < buflen; i += 7)
                        {
                            gp.ellipticArc(buffer[i + 5], buffer[i + 6], buffer[i], buffer[i + 1], buffer[i + 2], 
                                buffer[i + 3] != 0, buffer[i + 4] != 0, true);
                        }
                        break;
                    case 'm':
                        // As with M, the first pair moves and further pairs draw lines, all
                        // relative.
                        for (int i = 0; i < buflen; i += 2)
                        {
                            if (i == 0)
                            {
                                gp.moveTo( buffer[i], buffer[i + 1], true );
                            }
                            else
                            {
                                gp.lineTo( buffer[i], buffer[i + 1], true );
                            }
                        }
                        break;
                    case 'c':
                        // Same reordering as C, with the relative flag: end point first, then the
                        // two control points.
                        for (int i = 0; i < buflen; i += 6)
                        {
                            // FO arg order
                            SvgPoint pt1c = new SvgPoint( buffer[i + 4], buffer[i + 5] );
                            SvgPoint pt1e = new SvgPoint( buffer[i], buffer[i + 1] );
                            SvgPoint pt2e = new SvgPoint( buffer[i + 2], buffer[i + 3] );
                            gp.curveToCubic(pt1c, pt1e, pt2e, true);
                        }
                        break;
                    case 'l':
                        for (int i = 0; i < buflen; i += 2)
                        {
                            gp.lineTo( buffer[i], buffer[i + 1], true );
                        }
                        break;
                    case 'h':
                        for (int i = 0; i < buflen; i++)
                        {
                            gp.lineToHorizontal( buffer[i], true );
                        }
                        break;
                    case 'v':
                        for (int i = 0; i < buflen; i++)
                        {
                            gp.lineToVertical( buffer[i], true );
                        }
                        break;
                    case 's':
                        // Same order as S, with the end pair first and the relative flag.
                        for (int i = 0; i < buflen; i += 4)
                        {
                            gp.curveToCubicSmooth( buffer[i + 2], buffer[i + 3], 
                                buffer[i], buffer[i + 1], true );
                        }
                        break;
                    case 'q':
                        for (int i = 0; i < buflen; i += 4)
                        {
                            // The local names are swapped compared with Q, but the same pairs
                            // reach curveToQuadratic: end pair first, control pair second, then
                            // the relative flag.
                            SvgPoint pt1e = new SvgPoint( buffer[i + 2], buffer[i + 3] );
                            SvgPoint pt1c = new SvgPoint( buffer[i], buffer[i + 1] );
                            gp.curveToQuadratic(pt1e, pt1c, true);
                        }
                        break;
                    case 't':
                        for (int i = 0; i < buflen; i += 2)
                        {
                            gp.curveToQuadraticSmooth( buffer[i], buffer[i + 1], true );
                        }
                        break;
					
                    default:
                        // Any other leading character is logged at info level, and the segment's
                        // numbers are dropped. Examples are a letter this switch does not handle,
                        // or a digit when d does not open with a command.
                        Logger.getLogger().info($"svg: Unknown path command \"{cmd}\"");
                        break;
                }
            }

            return gp;
        }
    }
}
