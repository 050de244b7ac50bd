using System;
using System.Collections;

using ibex4.renderer;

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
  /*
   * 
   * A FormXObject representing a result from vector image conversion
   * 
   */

  internal class VectorImageFormXObject : FormXObject, IEnumerateUsedFonts, IWriteOnce
  {

    /// <summary>
    /// Number 0 means unassigned; the real number comes at first render.
    /// </summary>
    public VectorImageFormXObject()
        : base(0)
    {
      // 0 is a placeholder until we know what order we are writing in - and so what number we use for the object number
    }

    private UsedFontCollection _usedFonts;

    /// <summary>
    /// False makes the base class skip its font resource step; fonts come through getFonts instead.
    /// </summary>
    protected override bool getUsesFonts()
    {
      return false;
    }

    private int _heightMps = 1;
    private int _widthMps = 1;
    public int getHeightMps()
    {
      return _heightMps;
    }

    public int getWidthMps()
    {
      return _widthMps;
    }

    /// <summary>
    /// Assigns object numbers on demand, then returns additional objects first and this form last.
    /// </summary>
    public override GenericList getRenderedObjects(RenderingContext rc)
    {
      GenericList ret = new GenericList();

      // 0 is a magic number for "unspecified" in this case

      if (getNumber() == 0)
      {
        setNumber(rc.getObjectNumberer().getNext());
      }

      if (_additionalObjects != null)
      {
        foreach (Object o in _additionalObjects)
        {
          if (o is PDFObject)
          {
            PDFObject pdfo = (PDFObject)o;
            if (pdfo.getNumber() == 0)
            {
              pdfo.setNumber(rc.getObjectNumberer().getNext());
            }

            ret.add_range(pdfo.getRenderedObjects(rc));
          }
        }
      }

      ret.push_back(new RenderedObject(rc, this));

      // produce the rendered object to be inserted in the correct place
      return ret;

    }

    public void setUsedFonts(UsedFontCollection used)
    {
      _usedFonts = used;
    }

    /// <summary>
    /// With no font collection set, putHere is left unchanged.
    /// </summary>
    public void getFonts(RenderingContext rc, GenericMap putHere)
    {
      if (_usedFonts == null)
      {
        return;
      }

      GenericMap fontMap = _usedFonts.getMap();
      foreach (System.Collections.DictionaryEntry de in fontMap)
      {
        Object key = de.Key;
        Object value = de.Value;
        putHere.Add(key, value);
      }
    }

    public override void freeSpace()
    {
      _usedFonts = null;
      _resources = null;
      base.freeSpace();
    }
  }
}
