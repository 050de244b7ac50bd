using System;
using System.Reflection;
using ibex4.collections;
using ibex4.constants;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties.shorthand;
using ibex4.renderer;

namespace ibex4.properties;

/**
 * A property factory.
 * Maintains a pool of singleton instances of properties. 
 */
internal class NewFactory : BasePropertyFactory {
  
  RenderingContext _rc;

  Object[] _constructorParms = new Object[0];

  // key = propertyAsString
  // value = Property
  GenericMap property_cache = new GenericMap();    

  public NewFactory(RenderingContext rc) {
    _rc = rc;
    new Ids();
    populateSharedProperties();
  }

  /// <summary>
  /// Returns the shared instance when one exists; otherwise builds and initialises a fresh one.
  /// Returns null when no constructor is registered or construction fails.
  /// </summary>
  public Property make(int id) {
    Property obj = (Property) _sharedProperties[id];
    if (obj != null) {
      return obj;
    }                                                        
    ConstructorInfo? c = _constructors[id];
    if (c == null) {
      return null;
    }
    // Constructor does not call initialise on the Property.
    try {
      // Invoked with no arguments, so this only works for constructors that take none.
      object obj2 = c.Invoke(_constructorParms);
      if (obj2 is Property p) { 
        obj = (Property) p;
      } else {
        obj = null;
      }
    } catch (Exception x) {
      obj = null;
    }

    if (obj != null) {
      obj.initialise(_rc);
    }

    return obj;
  }    

  /// <summary>
  /// The implementations of these properties contain lists of
  /// the underlying properties that they are constructed from.
  /// In addition ot the underlying properties, attributes
  /// such as block-progression-direction have to have their values
  /// set. 
  /// </summary>  
  public void createPropertiesUsingExpander(RenderingContext rc, ObjectWithAttributes container, 
    int id, String value) {

    // A registered expander is used first; the constructor table is the fallback for shorthands
    // without one.
    ShortHandPropertyExpander sp = rc.getExpander(id);
    if (sp == null) {

      ConstructorInfo c = _constructors[id];
      if (c == null) {
        return;
      }
      // Constructor does not call initialise on the Property.
      try {
        // These don't need initialising, it's the objects they
        // create which have to be initialised.
        sp = (ShortHandPropertyExpander) c.Invoke(_constructorParms);        
      } catch (Exception x) {}    

    }

    if (sp != null) {
      sp.createRealProperties(rc, container, value);
    }

  }
    
  /// <summary>
  /// Properties of cached types are pooled per id and per value string, so two identical attribute
  /// values share one Property as long as the precision matches.
  /// </summary>
  public Property make(short id, String value, int required_precision) {

    Property obj = null;

    // Consult map by type and property to see if identical property
    // has already been created.

    if (cached[id]) {

        //mustn't do this for overflow properties because we must make
    //a permanent one first, so that the rules on overflow
    //properties cause the exceptoinOnOverflow value to be set.

      GenericMap properties_for_type = (GenericMap)property_cache.getObjectShortKey(id);

      if (properties_for_type == null) {
        properties_for_type = new GenericMap();  // key is "attribute_name:value"
        property_cache.setShortObject(id, properties_for_type);
      }

      Property retVal = (Property)properties_for_type.getObject(value);
      
      // A cached entry with a different precision is not reused; a new one replaces it under the
      // same key.
      if ((retVal!=null) 
            && (retVal.getPrecision()==required_precision)) {
          return retVal;
      }

      // Create new one
      obj = this.make(id);
      if (obj != null) {
        // Are we about to overwrite the singleton (shared Property)?
        if (obj == _sharedProperties[id]) {
          // Make a new one
          obj = makeNew(id);
          obj.setReadOnly(false);
        }
        obj.setSpecified(_rc, value);
        properties_for_type.setObject(value, obj);
        return obj;
      }
    }

    // We don't cache this type of property, or we could not make one.
    obj = this.make(id);
    if (obj != null) {
      // Are we about to overwrite the singleton (shared Property)?
      if (obj == _sharedProperties[id]) {
        // Make a new one
        obj = makeNew(id);
        obj.setReadOnly(false);
      }
      obj.setSpecified(_rc, value);
    }
    return obj;
  }

  /// <summary>
  /// Unlike make, this does not look at the value cache, and it logs unsupported ids.
  /// </summary>
  public Property getDefault(int id) {
    Property p = (Property)_sharedProperties[id];
    if (p != null) {
      return p;
    }
    
    ConstructorInfo c = _constructors[id];
    if (c == null) {
      // The bounds check keeps the log message from indexing past the names table.
      if (id >= 0 && id < Ids.names.Length) {
        Logger.getLogger().severe("The attribute '" + Ids.names[id] + "' is not supported");
      }
      return null;
    }

    // Constructor does not call initialise on the Property.
    Object[] parms = new Object[0];
    Property obj = null;
    try {
      obj = (Property) c.Invoke(parms);
    } catch (Exception x) {}

    if (obj != null) {
      obj.initialise(_rc);
    }

    return obj;
  }
  
  /// <summary>
  /// Always builds a separate instance, passing the rendering context to the constructor, so it
  /// never hands back the shared singleton.
  /// </summary>
  public Property makeNew(int id) {

    ConstructorInfo? c = _constructors[id];
    if (c == null) {
      if (id >= 0 && id < Ids.names.Length) {
        Logger.getLogger().severe("The attribute '" + Ids.names[id] + "' is not supported");
      }
      return null;
    }

    Object[] parms = new Object[] {_rc};

    Property obj = null;       
    try {
      obj = (Property) c.Invoke(parms);
    } catch (Exception x) {}

    if (obj != null) {
      obj.initialise(_rc);
    }

    return obj;
  }

  /// <summary>
  /// Builds the instance that is stored as the shared default for this id.
  /// </summary>
  public override Property makeSingleSharedInstance(int id) {

    ConstructorInfo? c = _constructors[id];
    if (c == null) {
      if (id >= 0 && id < Ids.names.Length) {
        Logger.getLogger().severe("The attribute '" + Ids.names[id] + "' is not supported");
      }
      return null;
    }

    Object[] parms = new Object[] {_rc};

    Property? obj = null;       
    try {
      obj = (Property?) c.Invoke(parms);
    } catch (Exception x) {}

    if (obj != null) {
      obj.initialise(_rc);
    }

    return obj;
  }

}
