/*
 * Enforces a trial period recorded in isolated storage scoped to the user and assembly. A run that
 * cannot read data.dat creates it with today's date in ticks; later runs read it back, compute the
 * whole days elapsed and throw EvaluationExpiredException once TRIAL_LENGTH is passed.
 * validateLicense is the enforcing entry point, while getDaysToExpiry reports the remaining days
 * and caches them in static fields shared by every instance. Storage access is serialised on the
 * static _lock.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.IO.IsolatedStorage;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.utils;
using ibex4.collections;

namespace ibex4.licensing
{
    internal sealed class LicensedObject : IDisposable
    {
        /// <summary>
        /// Set once getDaysToExpiry has a value; from then on the cached days are returned without
        /// touching storage again.
        /// </summary>
        private static bool _daysLoaded = false;
        private static long _daysToExpiry;		// the number of days left in the trial period

        /// <summary>
        /// Shared monitor for storage access; because monitor locks are reentrant, the nested lock
        /// in readTrialData under validateLicense does not deadlock.
        /// </summary>
        private static byte[] _lock = new byte[0];

        public const long TRIAL_LENGTH = 30;	// 30 days trial

        /// <summary>
        /// Initializes a new instance of the LicensedObject class.
        /// </summary>
        public LicensedObject()
        {
        }
        
        /**
         * create the data files for the first time that the current version
         * users use this version of ibex
         */
        private void createData(IsolatedStorageFile isoStore)
        {
            lock (_lock)
            {
                IsolatedStorageFileStream dataFile = new IsolatedStorageFileStream("data.dat", FileMode.Create, isoStore);
                StreamWriter writer = new StreamWriter(dataFile);
                // DateTime.Today is local midnight, so stored and compared values differ by whole
                // days; the ticks are written as plain digits on a single line.
                long today = DateTime.Today.Ticks;
                writer.WriteLine("{0:#0}", today);
                writer.Flush();
                writer.Close();
                dataFile.Close();
            }
        }

        /// <summary>
        /// Throws if data.dat is missing or its first line is not a number, and callers treat those
        /// failures as a first run or fall back to a default.
        /// </summary>
        private void readTrialData(IsolatedStorageFile isoStore)
        {
            StreamReader reader = null;
            try
            {
                lock (_lock)
                {
                    IsolatedStorageFileStream f1 = new IsolatedStorageFileStream("data.dat", FileMode.Open, isoStore);
                    reader = new StreamReader(f1);
                    string firstInstallStr = reader.ReadLine();
                    long firstInstall = Convert.ToInt64(firstInstallStr, 10);
                    long today = DateTime.Today.Ticks;
                    // number of days since first executed
                    long trialAge = (today - firstInstall)/(10000000L*3600L*24L);
                    if (trialAge > TRIAL_LENGTH)
                    {
                        throw new EvaluationExpiredException();
                    }
                    _daysToExpiry = TRIAL_LENGTH - trialAge;
                }
            }
            catch (EvaluationExpiredException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Throws EvaluationExpiredException, after logging it as severe, when the trial is over,
        /// and swallows every other failure. A missing storage directory skips the check, and any
        /// other read failure writes a fresh data.dat with today's date.
        /// </summary>
        public void validateLicense()
        {
            IsolatedStorageFile isoStore = null;
            try
            {
                lock (_lock)
                {
                    try
                    {
                        // Get the isolated store as scoped by User and Assembly.
                        isoStore = IsolatedStorageFile.GetUserStoreForAssembly();
                        readTrialData(isoStore);
                    }
                    catch (EvaluationExpiredException ex)
                    {
                        throw ex;
                    }
                    catch (DirectoryNotFoundException)
                    {
                        return;
                    }
                    catch (Exception)
                    {
                        try
                        {
                            // Errors while creating the file are ignored, so validation still
                            // returns normally.
                            createData(isoStore);
                        }
                        catch (Exception)
                        {
                        }
                        return;
                    }
                }
            }
            catch (EvaluationExpiredException ex)
            {
                Logger.getLogger().severe(ex.Message);
                throw ex;
            }
            catch (Exception ex)
            {
                Logger.getLogger().warning("Caught unexpected " + ex.GetType().Name + " accessing storage." + ex.Message, ex);
            }
            finally
            {
                if (isoStore != null)
                {
                    isoStore.Close();
                }
            }
        }

        /// <summary>
        /// A failure inside readTrialData yields the full TRIAL_LENGTH, while a failure to obtain
        /// the store yields 0; either result stays cached in the static fields until the process
        /// ends.
        /// </summary>
        public long getDaysToExpiry()
        {
            if (_daysLoaded)
            {
                return _daysToExpiry;
            }
            IsolatedStorageFile isoStore = null;
            try
            {
                lock (_lock)
                {
                    isoStore = IsolatedStorageFile.GetUserStoreForAssembly();
                    try
                    {
                        readTrialData(isoStore);
                    }
                    catch (Exception)
                    {
                        _daysToExpiry = TRIAL_LENGTH;
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
                _daysLoaded = true;
                _daysToExpiry = 0;
            }
            catch (IsolatedStorageException)
            {
                _daysLoaded = true;
                _daysToExpiry = 0;
            }
            catch (Exception ex)
            {
                Logger.getLogger().warning("Caught unexpected " + ex.GetType().Name + " accessing storage." + ex.Message, ex);
                _daysLoaded = true;
                _daysToExpiry = 0;
            }
            finally
            {
                if (isoStore != null)
                {
                    isoStore.Close();
                }
            }
            _daysLoaded = true;
            return _daysToExpiry;
        }

        /// <summary>
        /// Follows the usual dispose pattern, but Dispose(bool) releases nothing, because each
        /// method closes its own storage handles.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
        
        }
    }
}
