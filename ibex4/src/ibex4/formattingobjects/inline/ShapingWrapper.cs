using System;
using System.Collections;
using System.Text;

using System.Reflection;
using ibex4.constants;
using ibex4.collections;
using ibex4.logging;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// Try reflecting in the shaping dll. This is an optional plug-in, and any use of shaping should not
    /// stop someone from using ibex. Therefore we manage the loading explicitly.
	/// </summary>
	internal class ShapingWrapper
    {
		private static Assembly _shapingAssembly;
		private installed _ibexShapingInstalled = installed.dunno;
        private object _impl;
		private MethodInfo _methodInfo = null;
        /// <summary>
        /// Shared lock object that serialises loadShaping across all instances.
        /// </summary>
        private static byte[] _lock = new byte[0];

		public Boolean Shape(eBaseEmbeddingLevel enbeddingLevel, String fontName, StringBuilder text, GenericList indexes) 
		{
            // After loading, the state is either yes or no, so this branch runs only while it is
            // still unknown.
            if (_ibexShapingInstalled == installed.dunno)
            {
                lock (_lock)
                {
                    loadShaping();
                }
            }
            // Returns false when the plug-in is unavailable, its shaper cannot be created or the
            // call fails.
            if (_ibexShapingInstalled == installed.no) {
				return false;  // failure
			}
			if (_impl == null) {
				try {
					Boolean ignoreCase = true;
					// The type lookup ignores case and throws when the type is missing, and the
					// constructor must take no arguments. Any failure here disables shaping for
					// this instance.
					Type implType = _shapingAssembly.GetType("shaping.ParagraphShaper", ignoreCase, true);

					// the ctor must be paramless
					Type[] classParams = new Type[0];
					ConstructorInfo ct = implType.GetConstructor(classParams);
					Object[] ctorArgs = new Object[0];
					_impl = ct.Invoke(ctorArgs);

                    
                    Type[] methodArgs = { typeof(String), typeof(String), typeof(StringBuilder), typeof(ArrayList) };
                    _methodInfo = _impl.GetType().GetMethod("Shape", methodArgs);
                    
				}
				catch (Exception e) {
					Logger.getLogger().warning(e.GetType().Name + " finding method implementation in IbexShaping, shaping will be disabled", e);
					_ibexShapingInstalled = installed.no;
					return false;  // failure
				}
			}

            // The state is set to no before throwing, so later calls return false instead of
            // throwing again.
            if (_methodInfo == null) {
				_ibexShapingInstalled = installed.no;
				// this should never happen, as we have a versioned dll. Since things went so wrong, we have to punt.
				throw new Exception("Cannot locate Shape() method in IbexShaping, shaping will be disabled");
			}
			
            if (_methodInfo != null) 
			{
				try {
					String ltr = "LTR";
					// Any embedding level other than RTL is passed as "LTR".
					if (enbeddingLevel == eBaseEmbeddingLevel.rightToLeft) {
						ltr = "RTL";
					}

                    Object[] invokeArgs = 
                        {
                        ltr,
                        fontName,
                        text,
                        indexes
                        };

                    // An exception from the plug-in is logged and not rethrown, and the method
                    // returns false.
                    _methodInfo.Invoke(_impl, invokeArgs);
				}
				catch (Exception e) {
					Logger.getLogger().warning(e.GetType().Name + " executing method implementation in IbexShaping, shaping will be disabled", e);
					return false;  // failure
				}
			}
			return true;
		}

		private void loadShaping() 
		{
            Logger.getLogger().info("some characters require shaping, trying to dynamically load ibexshaping40.dll");
			// Starts as no, so every early return below leaves shaping disabled.
			_ibexShapingInstalled = installed.no;
            
            // IbexShaping is written as a plug-in so that the purchasers of an old dll will remain on line.

			// If the user doesn't match the version, we will catch and disable
            GenericList fileLocations = IOHelper.fileLocations();
            String fileName = null;
            if (fileLocations != null)
            {
                // The first listed location that contains the file wins; errors while probing a
                // location are ignored.
                foreach (String s in fileLocations)
                {
                    try
                    {
                        String uri = s;
                        String path = uri + "\\ibexshaping40.dll";
                        Logger.getLogger().info("looking for optional ibexshaping40.dll in " + s);
                        if (System.IO.File.Exists(path))
                        {
                            Logger.getLogger().info("found file " + path);
                            fileName = path;
                            break;
                        }
                    }
                    catch { }
                }
            }
            if (fileName == null)
            {
                Logger.getLogger().info("Failed to load optional ibexshaping40.dll assembly");
                return;
            }

            try
            {
                // Only a successful load sets the state to yes; load failures are logged at info
                // level.
                _shapingAssembly = Assembly.LoadFrom(fileName);
                _ibexShapingInstalled = installed.yes;
                Logger.getLogger().info("Loaded optional shaping assemblies ok");
            }
            catch (System.IO.FileNotFoundException fnfe)
            {
                Logger.getLogger().info("Failed to load optional assembly from " + fileName + " [" + fnfe.Message + "]");
            }
            catch (Exception e)
            {
                Logger.getLogger().info("Failed to load optional assembly from " + fileName + " [" + e.Message + "]");
            }
        }

        public ShapingWrapper()
        {   
        }

	}
}
