namespace ibex4.logical
{
    /// <summary>2D xy float coordinate. Also used to define a widthxheight dimension.</summary>
    class XYF
    {

        /// <summary>The x-position or width.</summary>
        public float ax;

        /// <summary>The y-position or height.</summary>
        public float ay;

        /// <summary>
        /// Both fields start at 0.0f.
        /// </summary>
        public XYF() : base()
        {
        }

        /// <summary>Copy an XYF</summary>
        /// <param name="rhs">the position to copy</param>

        public XYF(XYF rhs)
            : this()
        {
            // Copies the values, so changing the new XYF leaves rhs untouched; a null rhs throws.
            ax = rhs.ax;
            ay = rhs.ay;
        }

        /// <summary>Create a new XYF</summary>
        /// <param name="argx">the x position or width</param>
        /// <param name="argy">the y position or height</param>

        public XYF(float argx, float argy)
            : this()
        {
            ax = argx;
            ay = argy;
        }
        
        /// <summary>Offset the position float pair</summary>
        public void offset(float dx, float dy)
        {
            // Moves the point in place; float sums may gather rounding error over many offsets.
            ax = ax + dx;
            ay = ay + dy;
        }
    }
}
