namespace ibex4 {
	/// <summary>
	/// Interface that takes progress reports from Ibex40.Log
	/// </summary>
    public interface IProgressCallback {
        /// <summary>
        /// Receives progress as a float percentage. Implementations should return quickly because
        /// the logger calls them.
        /// </summary>
        void Report(float percentage_complete);
    }
}
