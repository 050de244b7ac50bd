namespace ibex4.intermediateformat {
	/// <summary>
	/// undefined is zero and the default. The remaining members name the section headers of the
	/// intermediate format, and javascript, pdfa, pdfx, security and attach set document-level
	/// options.
	/// </summary>
	enum header_type { 
        undefined

        , page_sequence_wrapper
        , page_sequence
        , flow
        , static_content
        , layout_master_set
        , declarations
        
        // fo:bookmark-tree
        , bookmark_tree
        
        , marker
        , root          // element skipper for root node
        , javascript    // Standard or custom document level JavaScript
        , pdfa          // Identifies a PDF/A document
        , pdfx          // Identifies a PDF/X document
        , properties	// document properties or document attributes
        , folio_prefix	// folio index and folio total. Works in addition to page numbering
		, folio_suffix	// works as folio_prefix, but adds to the right side of the page.
		, security	// sets the password security for a document.
        , viewer_preferences // Set the initial document reading experience to PDF/A (and higher) specifications
		, attach	// attaches files to the PDF document level
    }
}
