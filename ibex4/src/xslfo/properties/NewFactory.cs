/*
 * Creates property objects by numeric id from the inherited table of reflected constructors, with
 * a table of shared instances populated when the factory is built. make(id) returns the shared
 * instance when there is one. Otherwise it constructs a fresh property with no arguments. make(id,
 * value) guarantees the value is set on a non-shared copy. makeNew and makeSingleSharedInstance
 * pass the rendering context to the constructor, and getDefault does not. Every construction path
 * swallows constructor exceptions and returns null instead.
 */
using System;
using torbera;
using torbera.logging;
using xslfo.properties;
using xslfo.constants;
using xslfo.renderer;
using xslfo.properties.types;
using xslfo.logical;

namespace xslfo.properties {
    internal class NewFactory : BasePropertyFactory {
        private RenderingContext _rc;
        private object[] _constructorParms = new object[0];
        /// <summary>
        /// Pattern matching attribute names that begin with "xmlns:".
        /// </summary>
        private xslfo.regex.RegexWrapper _attributesWeIgnore = new xslfo.regex.RegexWrapper("^xmlns:");

        public NewFactory(RenderingContext rc) {
            _rc = rc;
            Ids ids = new Ids();
            populateSharedProperties();
        }


        //This returns the singletons which are are shared by all instances of the object and so should not have their properties changed!!!!
        public Property make(int id) {
            Property prop = _sharedProperties[id];

            // A shared instance is returned as it is, without calling initialise again.
            if (prop != null) {
                return prop;
            }

            System.Reflection.ConstructorInfo constructor = _constructors[id];
            if (constructor == null) {
                return null;
            }
            try {
                Object o = constructor.Invoke(_constructorParms);
                // Anything the constructor returns that is not a Property is treated like a
                // failure and yields null.
                if (o is Property) {
                    prop = (Property)o;

                } else {
                    prop = null;
                }


            } catch (Exception e_x) {
                prop = null;
            }

            if (prop != null) {
                prop.initialise(_rc);
            }

            return prop;
        }




        /// <summary>
        /// Uses the expander the rendering context already holds for this id; otherwise it
        /// constructs one, used only for this call and not stored back. If there is no constructor
        /// or construction throws, nothing is created.
        /// </summary>
        public void createPropertiesUsingExpander(RenderingContext rc, ObjectWithAttributes container, int id, String value) {

            // if we already have the expander available, then use it.

            xslfo.properties.shorthand.ShortHandPropertyExpander expander = rc.getExpander(id);

            if (expander == null) {
                // expander is not available yet,
                // create it and call create properties.

                System.Reflection.ConstructorInfo constructor = _constructors[id];
                if (constructor == null) {
                    return;
                }
                try {
                    expander = (xslfo.properties.shorthand.ShortHandPropertyExpander)constructor.Invoke(_constructorParms);
                } catch (Exception e_x) {
                }
            }
            if (expander != null) {
                expander.createRealProperties(rc, container, value);
            }


        }




        public Property make(int id, String value) {

            Property prop = make(id);

            // a shared instance is replaced by a new one before the value is assigned
            if (prop != null) {

                // Comparing by reference detects the shared singleton, so a specified value is
                // never written into an instance other objects share; the fresh copy is made
                // writable first.
                if (prop == _sharedProperties[id]) {
                    prop = makeNew(id);
                    prop.setReadOnly(false);
                }
                prop.setSpecified(_rc, value);
            }
            return prop;
        }

        public Property getDefault(int id) {
            Property prop = _sharedProperties[id];

            if (prop != null) {
                return prop;
            }

            System.Reflection.ConstructorInfo constructor = _constructors[id];
            if (constructor == null) {
                // The unsupported-attribute message is logged only when the id indexes Ids.names,
                // so out-of-range ids return null silently.
                if (id >= 0 && id < Ids.names.Length) {
                    Logger.getLogger().severe("The attribute '" + Ids.names[id] + "' is not supported");
                }
                return null;
            }
            Object[] constructorArgs = new object[0];
            Property p = null;
            try {
                p = (Property)constructor.Invoke(constructorArgs);
            } catch (Exception e_x) {
            }
            if (p != null) {
                p.initialise(_rc);
            }
            return p;
        }

        public Property makeNew(int id) {

            // returns a new one per document so that values can be altered on it...
            System.Reflection.ConstructorInfo constructor = _constructors[id];

            if (constructor == null) {
                if (id >= 0 && id < Ids.names.Length) {
                    Logger.getLogger().severe("The attribute '" + Ids.names[id] + "' is not supported");
                }
                return null;
            }
            // Unlike make(id) and getDefault, the rendering context is passed as the only
            // constructor argument.
            Object[] constructorArgs = new Object[] { _rc };
            Property p = null;
            try {
                p = (Property)constructor.Invoke(constructorArgs);
            } catch (Exception e_x) {
            }

            if (p != null) {
                p.initialise(_rc);
            }
            return p;
        }

        /// <summary>
        /// Builds an instance the same way as makeNew; the override lets the base factory fill its
        /// shared table through this path.
        /// </summary>
        public override Property makeSingleSharedInstance(int id) {
            System.Reflection.ConstructorInfo constructor = _constructors[id];
            if (constructor == null) {
                if (id >= 0 && id < Ids.names.Length) {
                    Logger.getLogger().severe("The attribute '" + Ids.names[id] + "' is not supported");
                }

                return null;
            }
            Object[] constructorArgs = new Object[] { _rc };
            Property p = null;
            try {
                p = (Property)constructor.Invoke(constructorArgs);
            } catch (Exception e_x) {
            }
            if (p != null) {
                p.initialise(_rc);
            }
            return p;
        }
    }
}
