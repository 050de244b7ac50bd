/*
 * Writes a form XObject as one PDF stream object. The dictionary gets a Length, a Form subtype, a
 * fixed bounding box and a resources dictionary. That dictionary is filled from the fonts the
 * object uses, a default procedure set and any attached ResourceUsage. Callers set the resource
 * usage, font name and size before writeAsPDF. freeSpace sets the resources dictionary to null, so
 * it must come after writing.
 */
using System.IO;

using ibex4.renderer;

using ibex4.destinations.pdf.primitives;

using ibex4.collections;

using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.utils.helpers;
using ibex4.utils;
using System;

namespace ibex4.destinations.pdf
{
  /*
   * 
   * An XObject that is a FormXObject - it represents a graphical object that 
   * is defined once and repeated many times.
   * 
   * Representing a result from vector image conversion
   * 
   * 
   */

  internal abstract class FormXObject : XObject
  {

    /// <summary>
    /// Optional. When set, addResourcesFromResourceUsage lets it add its own entries to the
    /// resources dictionary during writeAsPDF.
    /// </summary>
    protected ResourceUsage _resources;

    protected String _fontName;
    protected float _fontSize;

    public FormXObject(int number)
        : base(number)
    {
    }
    public void setResourceUsage(ResourceUsage usage)
    {
      _resources = usage;
    }

    /// <summary>
    /// Callers may pre-fill this through getResourcesDictionary, and a pre-filled Font or ProcSet
    /// entry is kept rather than replaced. It becomes the Resources entry only if it is non-empty
    /// at the end of writeAsPDF.
    /// </summary>
    private ResourcesDictionary _resourcesDictionary = new ResourcesDictionary();

    public ResourcesDictionary getResourcesDictionary()
    {
      return _resourcesDictionary;
    }

    public void setFontName(String s)
    {
      _fontName = s;
    }

    public void setFontSize(float s)
    {
      _fontSize = s;
    }

    public void addResourcesFromResourceUsage(RenderingContext rc, ResourcesDictionary rd)
    {
      if (_resources != null)
      {
        _resources.updateDictionary(rc, rd);
      }
    }

    public override void writeAsPDF(RenderingContext rc)
    {
      // A missing or zero-length stream is given a minimal empty text object, so the stream
      // written is never empty; the Length entry below is measured after this.
      if ((_content == null) || (_content.Length == 0))
      {
        _content = new MemoryStream();
        ByteHelper.write(_content, "BT () ET");
      }

      //own object
      rc.openObject(base.getNumber());

      // dictionary
      // add length key
      addEntry(Names.LENGTH, new PrimitiveInteger(_content.Length));

      // add subtype key
      addEntry(Names.SUBTYPE, Names.FORM);

      // The bounding box is always the square from -20000 to 20000 on both axes, whatever the real
      // extent of the content.
      PrimitiveArrayExpandable bbox = new PrimitiveArrayExpandable();
      bbox.add(new PrimitiveInteger(-20000));
      bbox.add(new PrimitiveInteger(-20000));
      bbox.add(new PrimitiveInteger(20000));
      bbox.add(new PrimitiveInteger(20000));

      addEntry(Names.BBOX, bbox);

      // getUsesFonts is overridable, and a subclass that returns false skips font collection
      // entirely.
      if (getUsesFonts())
      {
        //write the resources
        UsedFontCollection used = new UsedFontCollection();
        used.addFontsUsedByObject(rc, this);

        if (!used.isEmpty())
        {
          // An existing Font entry wins, but the collected fonts are still written out as objects
          // below.
          if (!_resourcesDictionary.contains(Names.FONT))
          {
            _resourcesDictionary.addEntry(Names.FONT, used.makeDictionary(rc));
          }

          // these fonts are not registered in the mechanism that will write them after pages
          // such as footnote fonts

          used.writeUnwrittenFontsToObjectList(rc);
        }
      }

      // The three image procedure names are added to whatever ProcSet the dictionary already
      // holds.
      if (!_resourcesDictionary.contains(Names.PROCSET))
      {
        ProcSet ps = _resourcesDictionary.getProcSet();
        ps.add(Names.IMAGEB);
        ps.add(Names.IMAGEC);
        ps.add(Names.IMAGEI);

        if (!ps.isEmpty())
        {
          _resourcesDictionary.addEntry(Names.PROCSET, ps);
        }
      }

      // Runs after the font and ProcSet steps so the ResourceUsage adds to the same dictionary
      // before its emptiness is checked.
      addResourcesFromResourceUsage(rc, _resourcesDictionary);

      if (!contains(Names.RESOURCES))
      {
        if (!_resourcesDictionary.getIsEmpty())
        {
          addEntry(Names.RESOURCES, _resourcesDictionary);
        }
      }
      //write dictionary

      byte[] rContent = compressIfNeeded(rc, this, _content);

      rc.startMap();
      writeOutTheEntriesInTheMap(rc);
      rc.endMap();

      if (_content != null)
      {

        rc.startStream();
        rc.writeStreamPotentiallyEncrypted(this, rContent);
        rc.endStream();
      }

      rc.closeObject();
    }

    public override void freeSpace()
    {
      if (_resourcesDictionary != null)
      {
        _resourcesDictionary = null;
      }
      base.freeSpace();
    }
  }
}
