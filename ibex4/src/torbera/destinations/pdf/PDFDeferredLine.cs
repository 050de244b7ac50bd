using System;
using System.Text;
using xslfo.formattingobjects;



namespace torbera.destinations.pdf
{
    /// <summary>
    /// This class is used to record a line whose rendering has been deferred
    /// </summary>
    internal class PDFDeferredLine
    {
        /// <summary>
        /// Shared counter across all instances; each deferred line gets a unique hex name such as
        /// DL64, then DL65.
        /// </summary>
        private static long _nameKey = 100;

        private int _logicalPageNumber;
        private int _objectNumber;
        private String _name;
        private int _x; // the top left hand corner to be used
        private int _y; // the top left hand corner to be used
        private int _savedWithMps; //original width relative to parent width
        private xslfo.formattingobjects.FOLine _line;

        public PDFDeferredLine(FOLine line, int logicalPageNumber, int widthMps)
        {
            _line = line;
            // The null check here does not protect the constructor, since line.area_x below still
            // dereferences line.
            if (_line != null)
            {
                _line.setDeferred(true);
            }
            _logicalPageNumber = logicalPageNumber;
            _savedWithMps = widthMps;
            _x = line.area_x;
            _y = line.area_y;
            _name = new StringBuilder().Append("DL").Append(Convert.ToString(_nameKey++, 16)).ToString();
        }

        public int getSavedWidthMps()
        {
            return _savedWithMps;
        }

        public int getPhysicalPageNumber()
        {
            // Always 0; only the logical page number is recorded.
            return 0;
        }

        public int getLogicalPageNumber()
        {
            return _logicalPageNumber;
        }

        public void setObjectNumber(int n)
        {
            _objectNumber = n;
        }

        public int getObjectNumber()
        {
            return _objectNumber;
        }

        public void setXY(int x, int y)
        {
            _x = x;
            _y = y;
        }

        public int getX()
        {
            return _x;
        }

        public int getY()
        {
            return _y;
        }

        public String getName()
        {
            return _name;
        }

        public FOLine getLine()
        {
            return _line;
        }

    }
}
