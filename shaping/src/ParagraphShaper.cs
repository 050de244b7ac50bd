using System;
using System.Runtime.InteropServices;

namespace shaping
{
    public class ParagraphShaper : IDisposable 
    {
        bool _fRight;
        uint _dwSSAflags;

        unsafe tag_SCRIPT_CONTROL *_pScriptControl;
        unsafe tag_SCRIPT_STATE *_pScriptState;
        bool _nullState;
        unsafe RUN *_pFirstFormatRun;
        int _fNullState;
        int _fLogicalOrder;
        unsafe STYLE *_styles;

        System.Collections.ArrayList _results;

        /// <summary>
        /// Frees the same three native blocks as Dispose(true): script control, script state and
        /// styles.
        /// </summary>
        unsafe void ReleaseNativeData()
        {
            Module1.delete((void*)(_pScriptControl));
            Module1.delete((void*)(_pScriptState));
            Module1.delete((void*)(_styles));
        }

        /// <summary>
        /// The flag is marshalled as a one-byte bool to match the native C++ bool. The native
        /// blocks are freed only when it is true, so a call with false releases nothing.
        /// </summary>
        unsafe protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool itIsSafeToAccessManagedObjects) 
        {
            if (itIsSafeToAccessManagedObjects)
            {
                Module1.delete((void*)(_pScriptControl));
                Module1.delete((void*)(_pScriptState));
                Module1.delete((void*)(_styles));
                _pScriptControl = null;
                _pScriptState = null;
                _styles = null;
            }
        }
        public void Dispose() 
        {
            Dispose(true);
            // Runs after the native blocks are freed, taking this object off the finalization
            // queue since its native memory is already gone.
            System.GC.SuppressFinalize(this);
        }
    }
    
    #region Exceptions
    /// <summary>
    /// Use this exception to report shaping exceptions
    /// </summary>
    public class ShapingException : Exception
    {
        /// <summary>
        /// Use this constructor to create an exception
        /// </summary>
        /// <param name="message">A descriptive message of the exception</param>
        public ShapingException(string message)
            : base(message) { }
        /// <summary>
        /// Deafult constructor creates an exception with an
        /// empty message
        /// </summary>
        public ShapingException()
            : base() { }
    }
    /// <summary>
    /// Raised when unable to determine the name of the font face
    /// </summary>
    public class FontInfoNotFoundException : ShapingException
    {
        /// <summary>
        /// Raised when unable to determine the name of the font face
        /// </summary>
        public FontInfoNotFoundException() : base() { }
    }
    /// <summary>
    /// Raised when a font handle is found to be null
    /// </summary>
    public class FontNotFoundException : ShapingException
    {
        /// <summary>
        /// Use this constructor to raise an exception
        /// </summary>
        /// <param name="message">A descriptive message of the failure</param>
        public FontNotFoundException(string message) : base(message) { }
    }
    #endregion
}
