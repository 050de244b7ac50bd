/*
 * Adds optional text shaping by loading a separate assembly at run time and calling it through
 * reflection. The first Shape call on an instance searches the file locations and loads the
 * assembly under a lock. It then builds a shaping.ParagraphShaper and looks up its Shape(String,
 * String, StringBuilder, ArrayList) method. Later calls pass the direction, font name, text and
 * indexes to that method. Shape returns false whenever the assembly, type or method is unavailable
 * or the call throws.
 */
namespace ibex4.formattingobjects {
    
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Text;
    using ibex4.logging;
    using ibex4.constants;
    using ibex4.collections;
    using ibex4.utils.helpers;
    
    internal class ShapingWrapper {
        /// <summary>
        /// This field is static and shared by all instances, but each instance's state starts as
        /// unknown, so each instance runs loadShaping on its first call.
        /// </summary>
        private static System.Reflection.Assembly _shapingAssembly = null;
        private installed _ibexShapingInstalled;
        private Object _impl;
        private MethodInfo _methodInfo;
        /// <summary>
        /// The static lock object serializes loadShaping across instances.
        /// </summary>
        private static Byte[] _lock = new Byte[0];
        public bool Shape(eBaseEmbeddingLevel enbeddingLevel, string fontName, StringBuilder text, GenericList indexes) {
            // The state is read outside the lock, so once it is yes or no the lock is never taken
            // again.
            if (_ibexShapingInstalled == installed.unknown) {
                lock (_lock) {
                    loadShaping();
                }
            }
            if (_ibexShapingInstalled == installed.no) {
                return false;
            }
            // The shaper object and method lookup happen once per instance; a failure here sets
            // the state to no.
            if (_impl == null) {
                try {
                    System.Version version = ShapingWrapper._shapingAssembly.GetName().Version;
                    bool ignoreCase = true;
                    // Both flags passed are true, so a missing type throws instead of returning
                    // null, and the name matches regardless of case; the exception is caught
                    // below.
                    Type shaperType = ShapingWrapper._shapingAssembly.GetType("shaping.ParagraphShaper", ignoreCase, true);
                    Type[] types = new Type[0];
                    ConstructorInfo ctor = shaperType.GetConstructor(types);
                    Object[] objectArg = new Object[0];
                    _impl = ctor.Invoke(objectArg);
                    Type[] argTypes = new Type[] { typeof(String), typeof(String), typeof(StringBuilder), typeof(ArrayList) };
                    _methodInfo = _impl.GetType().GetMethod("Shape", argTypes);
                }
                catch (Exception e) {
                    Logger.getLogger().warning(e.GetType().Name + " finding method implementation in IbexShaping, shaping will be disabled", e);
                    _ibexShapingInstalled = installed.no;
                }
            }
            // A null method, from a failed lookup or a signature mismatch, disables shaping for
            // this instance from now on.
            if (_methodInfo == null) {
                _ibexShapingInstalled = installed.no;
                Logger.getLogger().info("Cannot locate Shape() method in IbexShaping, shaping will be disabled");
                return false;
            }
            if (_methodInfo != null) {
                try {
                    // Only right_to_left maps to "RTL"; every other embedding level is sent as
                    // "LTR".
                    String direction = "LTR";
                    if (enbeddingLevel == eBaseEmbeddingLevel.right_to_left) {
                        direction = "RTL";
                    }
                    Object[] args2 = new Object[] { direction, fontName, text, indexes };
                    // The return value is ignored, so results can come back only through the text
                    // and indexes objects passed in.
                    _methodInfo.Invoke(_impl, args2);
                    return true;
                }
                catch (Exception e) {
                    // A failed call returns false but leaves the state unchanged, so the next call
                    // tries again.
                    Logger.getLogger().warning(e.GetType().Name + " executing method implementation in IbexShaping, shaping will be disabled", e);
                    return false;
                }
            }
            return true;
        }
        private void loadShaping() {
            Logger.getLogger().info("some characters require shaping, trying to dynamically load ibexshaping20.dll");
            // Setting the state to no first means every early return leaves shaping disabled; only
            // a successful LoadFrom sets it to yes.
            _ibexShapingInstalled = installed.no;
            GenericList names = IOHelper.fileLocations();
            String skinsName = null;
            if (names != null) {
                // The first directory holding the file wins, and exceptions while checking a
                // directory are ignored so the search continues.
                foreach (String try_name in names) {
                    try {
                        // The path is joined with a backslash, which is a Windows-style separator.
                        String f = try_name + @"\" + "ibexshaping20.dll";
                        Logger.getLogger().info("looking for optional ibexshaping20.dll in " + try_name);
                        if (System.IO.File.Exists(f)) {
                            Logger.getLogger().info("found file " + f);
                            skinsName = f;
                            break;
                        }
                    }
                    catch {
                    }
                }
            }
            if (skinsName == null) {
                Logger.getLogger().info("Failed to load optional ibexshaping20.dll assembly");
                return;
            }
            try {
                _shapingAssembly = Assembly.LoadFrom(skinsName );
                _ibexShapingInstalled = installed.yes;
                Logger.getLogger().info("Loaded optional shaping assemblies ok");
            }
            catch (System.IO.FileNotFoundException e) {
                // Both catch blocks log the failure and leave the state as no.
                Logger.getLogger().info("Failed to load optional assembly from " + skinsName + " [" + e.Message + "]");
            }
            catch (Exception e) {
                Logger.getLogger().info("Failed to load optional assembly from " + skinsName + " [" + e.Message + "]");
            }
        }
    }
}
