namespace ibex4.constants {
    // See Page Break Triggers and Effects for equivalent CSS break types
    enum break_type {

        /// <summary>
        /// none is zero and is the default. The even_page and odd_page members force a break to a
        /// page of that parity.
        /// </summary>
        none
        , column        // == html column-break-before, column-break-after, column-break-inside

        // the break type named 'page-break' depends on the before/after properties
        , page_before   // == html page-break-before
        , page_after    // == html page-break-after

        , even_page
        , odd_page
    }
}
