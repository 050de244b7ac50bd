/*
 * Declares one accessor returning a GenericList of horizontally arranged children.
 */
using ibex4.collections;

namespace ibex4.interfaces {
  interface AnFOWithMoreThanOneBlockHorizontally {
    
    GenericList getHorizontalChildren();
    
  }
}
