/*
 * Optionally shapes text by loading an external shaping assembly at run time and calling its
 * ParagraphShaper.Shape method through reflection. loadShaping probes each location from
 * IOHelper.fileLocations for ibexshaping20.dll and sets the install state. On the first call after
 * a successful load, Shape checks the assembly version, creates the shaper and caches the Shape
 * MethodInfo. Each call then forwards the direction, font name, text and index list. Lookup and
 * invocation failures are logged rather than thrown, except a missing Shape method, which throws
 * once. The assembly and lock are static, while the install state, shaper instance and method are
 * per object.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using torbera.constants;
using torbera.logging;
using xslfo.collections;
using xslfo.constants;
using xslfo.utils.helpers;

namespace xslfo.formattingobjects {
    internal class ShapingWrapper {
        /// <summary>
        /// Zero-length array used only as the lock object around loading.
        /// </summary>
        private static byte[] _lock = new byte[0];
        private static Assembly _shapingAssembly;
        /// <summary>
        /// Starts as unknown; loadShaping sets it to no first and to yes only after the assembly
        /// loads.
        /// </summary>
        private installed _ibexShapingInstalled;
        private Object _impl;
        private MethodInfo _methodInfo;

        public void Shape(eBaseEmbeddingLevel enbeddingLevel, string fontName, StringBuilder text, GenericList indexes) {
            // only load ibexshaping.dll once ...
            if (_ibexShapingInstalled == installed.unknown) {
                // Any early return inside loadShaping leaves the state at no, so later calls skip
                // shaping without probing again.
                lock (_lock) {
                    loadShaping();
                }
            }
            if (_ibexShapingInstalled == installed.no) {
                return;
            }
            // strongly-typed, optimized interface using reflection
            if (_impl == null) {
                try {
                    // assembly version check
                    System.Version version = _shapingAssembly.GetName().Version;
                    // A major version below 2, or major 2 with a minor version below 6, is refused with a
                    // severe log. _impl stays null, so the check runs again on every call.
                    if (version != null) {
                        if (version.Major < 2) {
                            Logger.getLogger().severe("this version of Ibex requires IbexShaping.dll version 2.6.1. or higher");
                            return;
                        }
                        if (version.Major == 2 && version.Minor < 6) {
                            Logger.getLogger().severe("this version of Ibex requires IbexShaping.dll version 2.6.1. or higher");
                            return;
                        }
                    }

                    bool ignoreCase = true;
                    // Passing true makes GetType throw if the type is missing, and the catch below
                    // then disables shaping; the name match ignores case.
                    Type type = _shapingAssembly.GetType("shaping.ParagraphShaper", ignoreCase, /* throw-on-error */ true);
                    Type[] types = new Type[0];
                    // Needs a public parameterless constructor; without one GetConstructor returns
                    // null and the Invoke call throws into the catch.
                    ConstructorInfo constructorInfo = type.GetConstructor(types);
                    Object[] constructorParamaters = new Object[0];
                    _impl = constructorInfo.Invoke(constructorParamaters);
                    // GetMethod needs an exact match on these four parameter types and returns
                    // null otherwise, which is handled after the try.
                    Type[] objTypes = new Type[] {typeof(string), typeof(string), typeof(StringBuilder), typeof(ArrayList)};
                    _methodInfo = _impl.GetType().GetMethod("Shape", objTypes);
                } catch (Exception exception) {
                    Logger.getLogger().warning(exception.GetType().Name + " finding method implementation in IbexShaping, shaping will be disabled", exception);
                    _ibexShapingInstalled = installed.no;
                    // don't throw -- better do no shaping than nothing at all...
                    return;
                }
            }
            //
            if (_methodInfo == null) {
                // With the state set to no first, later calls return early instead of throwing
                // again.
                _ibexShapingInstalled = installed.no;
                throw new Exception("Cannot locate Shape() method in IbexShaping, shaping will be disabled");
            }
            // invoke now
            if (_methodInfo != null) {
                try {
                    // Only RTL_0 is sent as RTL; every other embedding level is sent as LTR.
                    string dir = "LTR";
                    if (enbeddingLevel == eBaseEmbeddingLevel.RTL_0) {
                        dir = "RTL";
                    }
                    Object[] objParams = new Object[] { dir, fontName, text, indexes};
                    // Any return value is discarded, so results can only come back through the
                    // text and index objects passed in.
                    _methodInfo.Invoke(_impl, objParams);
                } catch (Exception exception) {
                    // Unlike lookup failures, an invocation failure leaves the state unchanged, so
                    // the next call tries shaping again.
                    Logger.getLogger().warning(exception.GetType().Name + " executing method implementation in IbexShaping, shaping will be disabled", exception);
                }
            }
            // else do nothing
        }

        private void loadShaping() {
            Logger.getLogger().info("some characters require shaping, trying to dynamically load ibexshaping.dll");
            _ibexShapingInstalled = installed.no;
            GenericList fileList = IOHelper.fileLocations();
            string fileName = null;
            if (fileList != null) {
                string shapingAssembly;
                foreach(string s in fileList) {
                    try {
                        // Only the first location holding the file is used, because of the break;
                        // an exception at one location just moves on to the next.
                        shapingAssembly = s + "\\ibexshaping20.dll";
                        Logger.getLogger().info("looking for optional ibexshaping20.dll in " + s);
                        if (System.IO.File.Exists(shapingAssembly)) {
                            Logger.getLogger().info("found file " + shapingAssembly);
                            fileName = shapingAssembly;
                            break;
                        }
                    } catch {
                        // ignore
                    }
                }
            }
            if (fileName == null) {
                Logger.getLogger().info("Failed to load optional IbexShaping assembly");
                return;
            }
            try {
                // load assemblies now
                _shapingAssembly = Assembly.LoadFrom(fileName);
                // Both catches below log at info level and leave the state at no.
                _ibexShapingInstalled = installed.yes;
                Logger.getLogger().info("Loaded optional shaping assemblies ok");
            } catch (System.IO.FileNotFoundException e) {
                Logger.getLogger().info("Failed to load optional assembly from " + fileName + " [" + e.Message + "]");
            } catch (Exception e) {
                Logger.getLogger().info("Failed to load optional assembly from " + fileName + " [" + e.Message + "]");
            }
        }
    }
}
