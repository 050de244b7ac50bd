/*
 * The entry point of the visitor pattern: an object accepts an IVisitor that walks it.
 */
namespace ibex4.interfaces {
    interface IVisitable {
        void accept(IVisitor visitor);
    }
}
