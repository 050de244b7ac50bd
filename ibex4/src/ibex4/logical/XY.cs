namespace ibex4.logical
{
    /// <summary>2D xy integer coordinate. Also used to define a widthxheight dimension.</summary>
    class XY
    {

        /// <summary>The x-position or width.</summary>
        public int ax;

        /// <summary>The y-position or height.</summary>
        public int ay;

        /// <summary>
        /// Both fields start at zero.
        /// </summary>
        public XY() : base()
        {
        }

        /// <summary>Copy an XY</summary>
        /// <param name="rhs">the position to copy</param>

        public XY(XY rhs)
            : this()
        {
            // Copies the values, so changing the new XY leaves rhs untouched; a null rhs throws.
            ax = rhs.ax;
            ay = rhs.ay;
        }

        /// <summary>Create a new XY</summary>
        /// <param name="argx">the x position or width</param>
        /// <param name="argy">the y position or height</param>

        public XY(int argx, int argy)
            : this()
        {
            ax = argx;
            ay = argy;
        }
        
        /// <summary>Offset the position integer pair</summary>
        public void offset(int dx, int dy)
        {
            // Moves the point in place and has no return value; a copy must be taken first to keep
            // the original.
            ax = ax + dx;
            ay = ay + dy;
        }
    }
}
