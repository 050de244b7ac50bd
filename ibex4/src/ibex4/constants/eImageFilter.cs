/*
 * Image stream compression filters named after the PDF filters, with NONE as zero.
 */
namespace ibex4.constants {
    enum eImageFilter { NONE = 0, DCTDECODE = 1, FLATEDECODE = 2, CCITTFAXDECODE = 3 }
}
