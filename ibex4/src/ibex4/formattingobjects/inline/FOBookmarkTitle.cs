/*
 * Collects a bookmark title as one string of plain text. Each inline node passed to push_back that
 * can give up its text has that text appended to a buffer, and extractTextFromChildElements
 * returns everything appended so far. The nodes themselves are not kept, so no inline children are
 * allowed and getLastChild yields null. Character data is accepted, with whitespace collapsed and
 * linefeeds ignored.
 */
namespace ibex4.formattingobjects.inline;

using System.Text;
using collections;
using constants;
using logical;
using renderer;
using interfaces;

// this gets set into the chunk for the bookmark title to get into the pdf bookmark tree.
class FOBookmarkTitle: FormattingObject, ITextDestination
{    
    /// <summary>
    /// Text is appended in push_back call order and never cleared, so each extraction returns the
    /// whole title gathered so far.
    /// </summary>
    private StringBuilder _accumulated_text = new StringBuilder();

    public FOBookmarkTitle(RenderingContext rc):base(rc)
    {
    }

    public override bool getAllowsText()
    {
        return true;
    }

    public string extractTextFromChildElements()
    {
        return this._accumulated_text.ToString();
    }

    public void push_back(InlineLevelNode node)
    {
        // only inline nodes whose text can be extracted contribute to the bookmark title.
        if( node is IExtractable) {
            IExtractable ie = (IExtractable) node;
            this._accumulated_text.Append(ie.extractTextFromChildElements());
        }
    }

    public override bool getCanContainInlineLevelChildren()
    {
        return false;
    }

    public override bool getCanContainCharacterData()
    {
        return true;
    }

    public ObjectWithAttributes getLastChild()
    {
        return null;
    }

    public eWhitespaceTreatment getWhitespaceTreatment()
    {
        return eWhitespaceTreatment.ignore_if_surrounding_linefeed;
    }

    public eLinefeedTreatment getLinefeedTreatment()
    {
        return eLinefeedTreatment.ignore;
    }
            
    public eWhitespaceCollapse getWhitespaceCollapse()
    {
        return eWhitespaceCollapse.collapse;
    }

    public bool getEndsWithInlineElementsWhichWillMakeAnInline()
    {
       return true; 
    }
}
