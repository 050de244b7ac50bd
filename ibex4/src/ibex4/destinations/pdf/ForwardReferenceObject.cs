using System;

using ibex4.renderer;

using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;

using ibex4.collections;

using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.utils.helpers;
using ibex4.utils;

namespace ibex4.destinations.pdf
{
  /**
     * Objects must be converted to 'xobjects in time' to appear at fixed points in a layout at present
     * this class serves as a place holder to which the start of the object will be written
     * it will replace its PDF content with a cm transform and xobject reference when the object actually does appear.
     *
     */

  internal class ForwardReferenceObject : IWriteable_NeedsPageState, IContainsForwardReference
  {

    /// <summary>
    /// Stays null until setPlaceHolder is called; isEmpty reports exactly that.
    /// </summary>
    private Transform _transform;
    private XObjectPlaceHolder _target;
    private String _name;
    private ObjectWithAttributes _source;

    /// <summary>
    /// Coordinates are in mps, as the setters take them.
    /// </summary>
    private int _x = 0;
    private int _y = 0;

    public ForwardReferenceObject()
    {
    }

    public ForwardReferenceObject(String name)
    {
      _name = name;
    }

    public void setX(int mps)
    {
      _x = mps;
    }

    public void setY(int mps)
    {
      _y = mps;
    }

    /// <summary>
    /// Draws the referenced object at (_x, _y), using the placeholder's name when set and otherwise
    /// the name given at construction.
    /// </summary>
    public void writeAsPDF(RenderingContext rc, TextState pts)
    {

      // we need to know the name of the XObject to refer to it

      Name objectName = new Name(_name);
      if (_target != null)
      {
        objectName = _target.getName();
      }

      pts.invokeObject(rc, objectName, _x, _y);
    }

    public void setAttributeSource(ObjectWithAttributes other)
    {
      _source = other;
    }

    public void setTransform(Transform transform)
    {
      _transform = transform;
    }

    public String getName()
    {
      Logger.getLogger().warning("Forward reference Object has no name");

      return "";
    }

    public Boolean isEmpty()
    {
      return (_target == null);
    }

    public void setPlaceHolder(XObjectPlaceHolder obj)
    {
      _target = obj;
    }

    public XObjectPlaceHolder getPlaceHolder()
    {
      return _target;
    }

  }
}
