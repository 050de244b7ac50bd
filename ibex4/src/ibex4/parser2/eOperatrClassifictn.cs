namespace ibex4.parser2 {
    enum eOperatrClassifictn {
        
        /// <summary>
        /// highest is an alias for end_of_input, so end_of_input must remain the last member. Code
        /// using highest as an upper bound relies on that.
        /// </summary>
        undefined
        
        // literal handler. Always the last item to push
        , prefix
        
        // Always immediately follows the operand it is associated with
        , postfix

        // + - * / etc.
        , infix


        , confix_open

        , confix_or_function_close

        /// <summary>Push when there is no operand following</summary>
        , function_open

        /// <summary>Comma is a kind of operator in that it has to be
        /// respected in terms of the order in which things are done 
        /// on each side of it, but it is not really an operator because it does 
        /// not actually do anything, so it is classified as something
        /// different. Nevertheless we need this special identification
        /// because it "looks like" any other operator. It best to
        /// set its weight to 7.99 since that is the maximum outward
        /// weight.
        /// </summary>
        , comma

        // handled in on heading in eDirection
        , end_of_input

        , highest = end_of_input
    }
}
