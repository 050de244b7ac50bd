/*
 * Searches for one node by reference. When it is reached, the visitor copies its current stack
 * with getImplStackCopy, so getFoundStack returns the stack as it stood at that node; getFinished
 * then reports true.
 */
using ibex4.collections;
using ibex4.logical;

namespace ibex4.visitors;

internal class WordFindingVisitor : VisitorWithStack
{
    private readonly ObjectWithAttributes _target;
    /// <summary>
    /// This stays an empty list until the target is found, so getFound tells whether the list holds
    /// a real path.
    /// </summary>
    private GenericList _found_stack = new();
    private bool _found;

    public WordFindingVisitor(ObjectWithAttributes target)
    {
        _target = target;
    }

    public bool getFound()
    {
        return _found;
    }

    public override bool getVisitFormattedElements()
    {
        return false;
    }

    public override bool getVisitInlineContent()
    {
        return true;
    }

    public override void visit(ObjectWithAttributes target)
    {
        if (ReferenceEquals(target, _target))
        {
            _found_stack = getImplStackCopy();
            _found = true;
        }
    }

    public GenericList getFoundStack()
    {
        return _found_stack;
    }

    public override bool getFinished()
    {
        return _found;
    }
}
