/*
 * Tracks a 30-day evaluation period by storing the day of the first check as a tick count in a
 * per-user, per-assembly isolated storage file. validateLicense reads that file, throws
 * EvaluationExpiredException once more than the trial length has passed, and writes a fresh file
 * when reading fails for other reasons. getDaysToExpiry computes the remaining days once and
 * caches them in static fields shared by every instance. All storage access runs under one static
 * lock, and C# monitor locks are reentrant, so the helpers can lock again while their caller
 * already holds it.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Web;
using System.Web.SessionState;
using System.Windows.Forms;
using torbera.exceptions;
using torbera.logging;

namespace torbera.licensing
{
    sealed internal class LicensedObject:IDisposable
    {
        public LicensedObject()
        {
        }

        public const long TRIAL_LENGTH = 30; // 30 days

        /// <summary>
        /// Static, so the cached result set by getDaysToExpiry is shared across all instances for
        /// the life of the process.
        /// </summary>
        static bool _daysLoaded = false;

        static long _daysToExpiry;

        /// <summary>
        /// An empty array that serves only as the shared lock target.
        /// </summary>
        static byte[] _lock = new byte[0];

        void createData(IsolatedStorageFile isoStore)
        {
            lock (_lock)
            {
                IsolatedStorageFileStream fs = new IsolatedStorageFileStream("data.dat", FileMode.Create, isoStore);
                StreamWriter sw = new StreamWriter(fs);
                // Today's date has no time part, so the stored ticks fall at midnight and later
                // differences divide into whole days.
                long t = DateTime.Today.Ticks;
                sw.WriteLine("{0:#0}", t);
                sw.Flush();
                sw.Close();
                fs.Close();

            }
        }

        void readTrialData(IsolatedStorageFile isoStore)
        {
            StreamReader sr = null;
            try
            {
                lock (_lock)
                {
                    sr = new StreamReader(new IsolatedStorageFileStream("data.dat", FileMode.Open, isoStore));
                    string s = sr.ReadLine();
                    long value = Convert.ToInt64(s, 10);
                    long now = DateTime.Today.Ticks;
                    // For example, if the file was written 10 days ago, diff is 10 and 20 days
                    // remain; a diff of 30 still passes, while 31 throws.
                    long diff = (now - value) / TimeSpan.TicksPerDay;
                    if (diff > TRIAL_LENGTH)
                    {
                        throw new torbera.exceptions.EvaluationExpiredException();
                    }
                    _daysToExpiry = TRIAL_LENGTH - diff;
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
                if (sr != null)
                {
                    sr.Close();
                }
            }

        }

        public void validateLicense()
        {
            IsolatedStorageFile isoStore = null;
            try
            {
                lock (_lock)
                {
                    try
                    {
                        isoStore = IsolatedStorageFile.GetUserStoreForAssembly();
                        readTrialData(isoStore);
                    }
                    catch (EvaluationExpiredException ex)
                    {
                        throw ex;
                    }
                    catch (System.IO.DirectoryNotFoundException)
                    {
                        // A missing directory ends validation quietly, without creating data or
                        // raising an error.
                        return;
                    }
                    catch (System.Exception ex)
                    {
                        // Any other read failure, such as a missing file or unparsable content,
                        // rewrites the file with today's date, which restarts the count. Write
                        // errors are ignored.
                        try
                        {
                            createData(isoStore);
                        }
                        catch (Exception ex1)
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
                // Unexpected exceptions are logged but not rethrown, so the caller proceeds as if
                // validation passed.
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

        public long getDaysToExpiry()
        {
            // After the first call, the cached value is returned without touching storage.
            if (_daysLoaded)
            {
                return _daysToExpiry;
            }
	    else 
	    {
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
				catch (Exception ex)
				{
	
					// Any read failure, including the expiry exception, reports the full trial
					// length here.
					_daysToExpiry = LicensedObject.TRIAL_LENGTH;
				}
			}

		    }
		    catch (System.IO.DirectoryNotFoundException ex)
		    {
				// Only exceptions from obtaining the store reach these handlers, because the inner
				// catch absorbs read errors. They report zero days.
				_daysLoaded = true;
				_daysToExpiry = 0;
		    }
			catch (System.IO.IsolatedStorage.IsolatedStorageException ex)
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

		    // Caches the result so later calls skip storage.
		    _daysLoaded = true;
		    return _daysToExpiry;
	    }
        }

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
