/*
 * Manages SELECTserver licenses for several products at once, one per product ID, on top of
 * LicenseClient. Each public license or feature call logs its arguments and hands a delegate to a
 * runner. The runner takes the license lock, clears the calling thread's LastError, and handles
 * any exception: Tolerant mode stores it in LastError and returns false or
 * SelectLicenseType.Error, while Strict mode rethrows it. The two license-start methods use a
 * runner that never throws. Manual licenses are refreshed from their heartbeat whenever they are
 * looked up, and Dispose releases all licenses before closing the optional log.
 */
using System;
using System.Diagnostics; // for Process
using System.Collections.Generic;
using System.IO; // For File.AppendText
using System.Threading; // for ThreadLocal
using Bentley.SelectServer.Client; // for LicenseClient

namespace Bentley.Structural.SelectClient
{
    // Bool operation returning success/failure
    internal delegate bool BoolOperation();

    // LicenseType enum
    public enum SelectLicenseType {Unknown, Commercial, Academic, HomeUse, Trial, Evaluation, Error = -1};

    // License Type operation returning enum above
    internal delegate SelectLicenseType LicenseTypeOperation();

    // SELECT Server class that handles errors in two different ways (Mode) depending on what application we need
    // in a strict mode we want any problems to throw exceptions, in a tolerant (legacy) mode we just want to swallow errors and return true/false
    public class SelectServerConnect : IDisposable
    {
        // Dictionary Key = ProductID, Value = ProductLicense (has all other variables like version features etc)
        private Dictionary<Int32, ProductLicense> m_productLicenses = null;
        /// <summary>
        /// Guards m_productLicenses. Every runner holds this lock for its whole operation, and
        /// Dispose holds it while releasing licenses.
        /// </summary>
        private readonly Object m_productLicensesLock = new Object();
        
        public enum Mode {Tolerant, Strict};
        private Mode m_mode = Mode.Tolerant;

        /// <summary>
        /// There is one value per thread, so an error stored by one thread's call is neither seen
        /// nor cleared by another.
        /// </summary>
        private ThreadLocal<string> m_lastError = new ThreadLocal<string>();
        public string LastError { get {return this.m_lastError.Value;} }
        
        private StreamWriter m_logWriter = null;
        // Serialises writes to the log and its closing in Dispose.
        private readonly Object m_logWriterLock = new Object();

        private bool InTolerantMode { get { return this.m_mode == Mode.Tolerant; } }
        private bool Logging { get { return this.m_logWriter != null; } }

        // to aid in killing the app if it hangs
        private static System.Threading.Timer s_killProcessTimer;

        // ============== Public Interface =====================
        public SelectServerConnect(Mode mode)
        {
            this.m_productLicenses = new Dictionary<int, ProductLicense>();
            this.m_productLicensesLock = new Object();
            this.m_lastError = new ThreadLocal<string>();
            this.m_mode = mode;

            // Logging starts last. If it fails, the reason is stored in LastError on the
            // constructing thread instead of being thrown.
            this.StartLogging();
        }

        // Custom license get call - levels in License Dictionary AFTER success
        public bool StartAutoLicense(Int32 productID, String productVersion, String productFeatures,
                                     Int32 licenseTimeIncrement, String productLabel)
        {
            if (this.Logging)
            {
                this.Log(0, string.Format("StartAutoLicense: productID={0}, productVersion={1}, productFeatures={2}, licenseTimeIncrement={3}, productLabel={4}"
                                          , productID, productVersion ?? "<null>", productFeatures ?? "<null>"
                                          , licenseTimeIncrement, productLabel ?? "<null>"));
            }

            // This uses the never-throw runner, so it returns false and fills LastError even in
            // Strict mode.
            return this.RunBoolOperationNeverThrow(delegate()
            {
                // See bug #565870 - allow extra time (14 days instead of default 3 days) for activation of license file
                LicenseClient.SetActivationPeriod(productID, 14);

                // Only one license is allowed per product. In Tolerant mode an existing license
                // counts as success without a new checkout. In Strict mode the exception is caught
                // by the runner and still becomes false.
                if (this.ProductLicenseExists(productID))
                {
                    if (this.InTolerantMode)
                    {
                        this.Log(1, "Ignoring product license exists already due to Tolerant mode");
                        this.Log(1, "Returning true");
                        return true;
                    }
                    else
                    {
                        throw new Exception("A license already exists for product " + productID.ToString());
                    }
                }

                // A missing configuration is only logged; the checkout is still attempted, and its
                // status decides the outcome.
                if (!LicenseClient.IsConfigured(productID, productVersion, productFeatures))
                {
                    // Let DisplayStatusMessage show info about this
                    this.Log(1, string.Format("SELECTServer name or site activation key missing for productId {0}", productID));
                }

                Guid usageGuid = Guid.Empty;
                LicenseStatus status = LicenseClient.StartDesktopLicense4(productID, productVersion, licenseTimeIncrement,
                                                                          productFeatures, System.IntPtr.Zero, out usageGuid);

                // The message is shown before the status test, so the user hears about any status
                // other than OK, including the warnings that LicenseStatusOK still accepts.
                DisplayStatusMessage(status, productID, productFeatures, productLabel);

                if (!this.LicenseStatusOK(status))
                {
                    throw new Exception(string.Format("Not able to start license ({0})", status));
                }

                // The license is stored only after an accepted status; the null heartbeat makes it
                // an auto license.
                ProductLicense license = new ProductLicense(productID, usageGuid, productVersion, productFeatures, status, null);
                this.SetProductLicense(productID, license);

                this.Log(1, "Returning true");
                return true;
            });
        }

        // Manual License Get
        public bool StartManualLicense(Int32 productID, String productVersion, String productFeatures,
                                       Int32 licenseTimeIncrement, String productLabel)
        {
            if (this.Logging)
            {
                this.Log(0, string.Format("StartManualLicense: productID={0}, productVersion={1}, productFeatures={2}, licenseTimeIncrement={3}, productLabel={4}"
                                          , productID, productVersion ?? "<null>", productFeatures ?? "<null>"
                                          , licenseTimeIncrement, productLabel ?? "<null>"));
            }

            return this.RunBoolOperationNeverThrow(delegate()
            {
                // See bug #565870 - allow extra time (14 days instead of default 3 days) for activation of license file
                LicenseClient.SetActivationPeriod(productID, 14);

                if (this.ProductLicenseExists(productID))
                {
                    if(this.InTolerantMode)
                    {
                        this.Log(1, "Ignoring product license exists already due to Tolerant mode");
                        this.Log(1, "Returning true");
                        return true;
                    }
                    else
                    {
                        throw new Exception("A license already exists for product " + productID.ToString());
                    }
                }

                // Unlike StartAutoLicense, this configuration check is made without the feature
                // string.
                if (!LicenseClient.IsConfigured(productID, productVersion, null))
                {
                    // Let DisplayStatusMessage show info about this
                    this.Log(1, string.Format("SELECTServer name or site activation key missing for productId {0}", productID));
                }

                // The constructor throws for a licenseTimeIncrement below 1, and the runner turns
                // that into false.
                ManualLicenseHeartbeat heartbeat = new ManualLicenseHeartbeat(productID, productVersion, productFeatures, licenseTimeIncrement);
                LicenseStatus status = heartbeat.CheckoutLicense();

                DisplayStatusMessage(status, productID, productFeatures, productLabel);

                if (!this.LicenseStatusOK(status))
                {
                    throw new Exception(string.Format("Not able to start license ({0})", status));
                }

                // The timer starts only after an accepted checkout, so a refused license leaves
                // nothing running. Its first beat fires at once.
                heartbeat.StartHeartbeat();

                // Uses the usage GUID from the checkout just made; later renewals reach the
                // license through GetProductLicense.
                ProductLicense license = new ProductLicense(productID, heartbeat.UsageGuid, productVersion, productFeatures, status, heartbeat);
                this.SetProductLicense(productID, license);

                this.Log(1, "Returning true");
                return true;
            });
        }

        public bool StopManualLicense(Int32 productID)
        {
            if (this.Logging)
            {
                this.Log(0, string.Format("StopManualLicense: productID={0}", productID));
            }

            // This uses the mode-dependent runner: a missing product or an auto license gives
            // false in Tolerant mode and an exception in Strict mode.
            return this.RunBoolOperation(delegate()
            {
                ProductLicense license = this.GetProductLicense(productID);

                if (!license.IsManualLicense)
                {
                    throw new Exception(productID.ToString() + " is not a manual license");
                }

                // The license is removed from the dictionary without calling its Dispose, so
                // features still tracked on it are not ended here.
                license.ManualHeartBeat.StopHeartbeat();
                this.ClearProductLicense(productID);
                this.Log(1, "Returning true");
                return true;
            });
        }

        // Feature handler - for simple string handling - somewhat faster by string converted at caller side
        public bool MarkFeature(Int32 productID, string featureGUID, bool uniquePerSession)
        {
            if (this.Logging)
            {
                this.Log(0, string.Format("MarkFeature: productID={0}, featureGUID={1}, uniquePerSession={2}",
                                          productID, featureGUID ?? "<null>", uniquePerSession));
            }
            // Guid.Parse rejects a null or malformed string. That gives false in Tolerant mode,
            // while in Strict mode the exception leaves this method directly, outside any runner,
            // with LastError untouched.
            Guid fGUID = this.ParseGuidConsideringMode(featureGUID);
            if (fGUID == Guid.Empty)
            {
                this.Log(1, "Returning false due to bad GUID");
                return false; // legacy clients require a return value rather than an exception for a bad GUID string
            }

            this.Log(1, "Calling Overloaded MarkFeature()");
            return this.MarkFeature(productID, fGUID, uniquePerSession);
        }

        // MarkFeature
        public bool MarkFeature(Int32 productID, Guid featureGUID, bool uniquePerSession)
        {
            if (this.Logging)
            {
                this.Log(0, string.Format("MarkFeature: productID={0}, featureGUID={1}, uniquePerSession={2}",
                                          productID, featureGUID, uniquePerSession));
            }

            return this.RunBoolOperation(delegate()
            {
                // The lookup throws if the product has no license, and it first refreshes a manual
                // license from its heartbeat.
                ProductLicense license = this.GetProductLicense(productID);
                license.MarkFeature(featureGUID, uniquePerSession);
                this.Log(1, "Returning true");
                return true;
            });
        }

        // Start Feature
        public bool StartFeature(Int32 productID, string featureGUID)
        {
            if (this.Logging)
            {
                this.Log(0, string.Format("StartFeature: productID={0}, featureGUID={1}",
                                          productID, featureGUID ?? "<null>"));
            }
            // Same parsing rule as the string overload of MarkFeature.
            Guid fGUID = this.ParseGuidConsideringMode(featureGUID);
            if (fGUID == Guid.Empty)
            {
                this.Log(1, "Returning false due to bad GUID");
                return false; // legacy clients require a return value rather than an exception for a bad GUID string
            }

            this.Log(1, "Calling Overloaded StartFeature()");
            return this.StartFeature(productID, fGUID);
        }

        public bool StartFeature(Int32 productID, Guid featureGUID)
        {
            if (this.Logging)
            {
                this.Log(0, string.Format("StartFeature: productID={0}, featureGUID={1}",
                                          productID, featureGUID));
            }

            return this.RunBoolOperation(delegate()
            {
                ProductLicense license = this.GetProductLicense(productID);
                // Throws if the feature is already tracked. ProductLicense keeps the handle that
                // EndFeature needs later.
                license.StartFeature(featureGUID);
                this.Log(1, "Returning true");
                return true;
            });
        }

        // End Feature
        public bool EndFeature(Int32 productID, string featureGUID)
        {
            if (this.Logging)
            {
                this.Log(0, string.Format("EndFeature: productID={0}, featureGUID={1}"
                                          , productID, featureGUID ?? "<null>"));
            }
            // Same parsing rule as the string overload of MarkFeature.
            Guid fGUID = this.ParseGuidConsideringMode(featureGUID);
            if (fGUID == Guid.Empty)
            {
                this.Log(1, "Returning false due to bad GUID");
                return false; // legacy clients require a return value rather than an exception for a bad GUID string
            }

            this.Log(1, "Calling Overloaded EndFeature()");
            return this.EndFeature(productID, fGUID);
        }

        public bool EndFeature(Int32 productID, Guid featureGUID)
        {
            if (this.Logging)
            {
                this.Log(0, string.Format("EndFeature: productID={0}, featureGUID={1}",
                                          productID, featureGUID));
            }
            return this.RunBoolOperation(delegate()
            {
                ProductLicense license = this.GetProductLicense(productID);
                // Fails if the feature was never started on this product's license.
                license.EndFeature(featureGUID);
                this.Log(1, "Returning true");
                return true;
            });
        }

        // DEPRECIATED - Uses first product license
        public SelectLicenseType GetLicenseType()
        {
            if (this.Logging)
            {
                this.Log(0, "GetLicenseType");
            }
            return this.RunLicenseTypeOperation(delegate()
            {
                // Takes whichever auto license the dictionary yields first and skips manual ones.
                // Dictionary does not promise an order, so with several auto licenses the choice
                // is not tied to start order.
                ProductLicense license = this.GetFirstAutoLicense();
                if (license == null)
                {
                    throw new Exception("Must Start an AutoLicense before you can call GetLicenseType()\n Use GetLicenseTypeByProductID() for Manual Licenses");
                }

                // The cast maps LicenseClient's value to SelectLicenseType by its underlying
                // number.
                SelectLicenseType returnValue = (SelectLicenseType)license.GetLicenseType();
                if (this.Logging) { this.Log(1, "Returning " + returnValue.ToString()); }
                return returnValue;
            });
        }

        public SelectLicenseType GetLicenseTypeByProductID(Int32 productID)
        {
            if (this.Logging)
            {
                this.Log(0, string.Format("GetLicenseTypeByProductID: productID={0}",
                                          productID));
            }
            return this.RunLicenseTypeOperation(delegate()
            {
                ProductLicense license = this.GetProductLicense(productID);
                SelectLicenseType returnValue = (SelectLicenseType)license.GetLicenseType();
                if (this.Logging) { this.Log(1, "Returning " + returnValue.ToString()); }
                return returnValue;
            });
        }

        public bool IsLicenseAvailable(Int32 productID, String productFeatures)
        {
            if (this.Logging)
            {
                this.Log(0, string.Format("IsLicenseAvailable: productID={0}, productFeatures={1}",
                                          productID, productFeatures ?? "<null>"));
            }
            return this.RunBoolOperation(delegate()
            {
                // Queries the status without checking out a license or needing a stored one; the
                // runner still takes the lock.
                LicenseStatus status = LicenseClient.GetStatus3(productID, productFeatures);
                Boolean returnValue = this.LicenseStatusOK(status);
                if (this.Logging) { this.Log(1, string.Format("Returning {0}", returnValue)); }
                return returnValue;
            });
        }

        // Private license OK function
        private Boolean LicenseStatusOK(LicenseStatus licenseStatus)
        {
            // Two warnings count as success alongside OK; every other status is refused.
            switch (licenseStatus)
            {
                case LicenseStatus.OK:
                case LicenseStatus.WARNING_SITE_NAME_MISMATCH:
                case LicenseStatus.WARNING_NO_BORROW_POSSIBLE:
                    if (this.Logging) { this.Log(1, string.Format("License Status \"{0}\" OK", licenseStatus)); }
                    return true;
                default:
                    if (this.Logging) { this.Log(1, string.Format("License Status \"{0}\" NG", licenseStatus)); }
                    return false;
            }
        }

        /// <summary>
        /// The tool path is the folder plus \LicenseTool.exe, so C:\Tools gives
        /// C:\Tools\LicenseTool.exe. No runner wraps this call, so a Process.Start error reaches
        /// the caller in either mode.
        /// </summary>
        public void LaunchLicenseManager(String pathToLicenseTool)
        {
            // Don't wait for an exit and LicenseTool.exe displays messages to user - no exception handling
            Process.Start(pathToLicenseTool + "\\LicenseTool.exe");
        }

        private void DisplayStatusMessage(LicenseStatus status, Int32 productID, String productFeatures, String productLabel)
        {
            // OK needs no message, but the accepted warnings still reach the dialog.
            if (status == LicenseStatus.OK) { return; }
            // A null label is replaced so the message always names something.
            productLabel = productLabel ?? "this application";
            String appStatus = "not run.";
            LicenseClient.DisplayStatusMessage(System.IntPtr.Zero, productID, productFeatures, productLabel, appStatus, MessageLanguage.English);
        }

        public static void CloseAppGracefully()
        {
            // Asks the main window to close and returns without waiting; a process with no main
            // window is not affected.
            Process.GetCurrentProcess().CloseMainWindow();
        }

        public static void KillProcessLater(int millisecondDelay)
        {
            // Fires once, because a period of Timeout.Infinite means a single call; for example,
            // 5000 kills the process five seconds later. The static field keeps the timer
            // referenced until then, and a later call replaces the stored reference.
            s_killProcessTimer = new Timer(KillProcess, null, millisecondDelay, Timeout.Infinite);
        }

        private static void KillProcess(Object state)
        {
            // Kill ends the process at once, without sending the close request that
            // CloseAppGracefully sends.
            Process.GetCurrentProcess().Kill();
        }

        // Never throws Exceptions - saves it here to display via LastError property
        private void SetLastError(string error)
        {
            this.m_lastError.Value = error;
        }

        private void ClearLastError()
        {
            this.m_lastError.Value = null;
        }

        // START LOGGING
        private void StartLogging()
        {
            this.m_logWriter = null; // ensures null if something fails
            // This environment variable is the only switch for logging; when it is unset there is
            // no log.
            string logName = System.Environment.GetEnvironmentVariable("MS_LMDEBUGLOGFILE");
            if (logName == null) { return; } // this is a normal condition - no exception

            try
            {
                // appends the process id as a string timestamp to ensure local uniqueness
                string path = Path.GetDirectoryName(logName);
                string nameWithOutExtension = Path.GetFileNameWithoutExtension(logName);
                int processID = Process.GetCurrentProcess().Id;
                string extension = Path.GetExtension(logName);
                // With C:\logs\lm.txt and process 4321 this gives C:\logs\lm_4321.txt, so
                // concurrent processes write separate files; a bare lm.txt gives lm_4321.txt in the current folder.
                string uniqueName = Path.Combine(path, string.Format("{0}_{1}{2}", nameWithOutExtension, processID, extension));

                // with AutoFlush==true each string will be written as soon as "Write" is done
                this.m_logWriter = File.AppendText(uniqueName);
                this.m_logWriter.AutoFlush = true;
                this.Log(0, "------------- Started Logging ---------------");
            }
            catch (Exception e)
            {
                // Errors are kept in LastError instead of being thrown, so the constructor still
                // succeeds without a log.
                this.SetLastError("Could not start log file \"" + logName + "\"  " + e.Message);
                return;
            }
        }

        private void Log(int indent, string message)
        {
            // Called from several threads, including inside and outside the lock; the write
            // itself takes the log's own lock.
            if (message == null || this.m_logWriter == null) { return; }

            // Adds four spaces per indent level; zero or a negative value gives none.
            string indentString = "";
            for (; indent > 0; indent--)
            {
                indentString += "    ";
            }

            string timeStr = DateTime.Now.ToString("o"); // round trippable time format
            // Each line holds the round-trip timestamp, the managed thread ID in brackets, the
            // indent and the message; for example, thread 7 at indent 1 gives the timestamp, then
            // [7]:, four spaces and the text.
            string final = string.Format("{0}[{1}]: {2}{3}", timeStr, Thread.CurrentThread.ManagedThreadId, indentString, message);

            lock (this.m_logWriterLock)
            {
                // Checked again under the lock because Dispose may close and null the writer after
                // the unlocked check above.
                if (this.m_logWriter != null) { this.m_logWriter.WriteLine(final); }
            }
        }

        // ============== End Public Interface =================

        private bool ProductLicenseExists(Int32 productID)
        {
            // Like the other dictionary helpers below, this relies on the caller already holding
            // m_productLicensesLock.
            return this.m_productLicenses.ContainsKey(productID);
        }

        private ProductLicense GetFirstAutoLicense()
        {
            foreach (ProductLicense license in this.m_productLicenses.Values)
            {
                if (license.IsAutoLicense) { return license; }
            }
            return null;
        }

        private ProductLicense GetProductLicense(Int32 productID)
        {
            if (!this.m_productLicenses.ContainsKey(productID))
            {
                throw new Exception("Trying to get info for missing license " + productID.ToString());
            }

            ProductLicense license = this.m_productLicenses[productID];
            // Manual licenses are refreshed first so feature calls use the usage GUID from the
            // latest heartbeat.
            if (license.IsManualLicense)
            {
                license.UpdateFromHeartbeat();
            }

            return license;
        }

        private void SetProductLicense(Int32 productID, ProductLicense license)
        {
            if (this.m_productLicenses.ContainsKey(productID))
            {
                // Only one license is kept per product; the start methods check first, and this
                // guards the dictionary in case that check is bypassed.
                throw new Exception("Trying to (re)set existing license " + productID.ToString());
            }

            this.m_productLicenses[productID] = license;
        }

        private void ClearProductLicense(Int32 productID)
        {
            if (!this.m_productLicenses.ContainsKey(productID))
            {
                throw new Exception("Trying to clear non-existing product license " + productID.ToString());
            }

            // Removes the entry only; disposing the license is left to the caller.
            this.m_productLicenses.Remove(productID);
        }

        private bool RunBoolOperation(BoolOperation operation)
        {
            // Cleared before the operation runs, so LastError describes only this call on this
            // thread.
            this.ClearLastError();

            try
            {
                // The lock serialises all license operations across threads and is released even
                // when the operation throws.
                lock (m_productLicensesLock)
                {
                    return operation();
                }
            }
            catch (Exception e)
            {
                this.Log(1, string.Format("Exception: {0}", e.Message));
                // Tolerant mode turns any exception into false and keeps its message in LastError;
                // Strict mode rethrows it unchanged.
                if (this.InTolerantMode)
                {
                    this.SetLastError(e.Message);
                    this.Log(1, "Swallowing exception due to Tolerant mode (returning false instead)");
                    return false;
                }
                else
                {
                    throw;
                }
            }
        }

        // For unmanaged code, forces all operations to NEVER throw exceptions, instead uses last error string interface
        private bool RunBoolOperationNeverThrow(BoolOperation operation)
        {
            this.ClearLastError();

            try
            {
                lock (m_productLicensesLock)
                {
                    return operation();
                }
            }
            catch (Exception e)
            {
                // Unlike RunBoolOperation, the mode is not checked here.
                if (this.Logging)
                {
                    this.Log(1, string.Format("Swallowing Exception: {0}", e.Message));
                    this.Log(1, "Returning false instead of throwing exception");
                }
                this.SetLastError(e.Message);
                return false;
            }
        }

        private SelectLicenseType RunLicenseTypeOperation(LicenseTypeOperation operation)
        {
            this.ClearLastError();

            try
            {
                lock (m_productLicensesLock)
                {
                    return operation();
                }
            }
            catch (Exception e)
            {
                this.Log(1, string.Format("Exception: {0}", e.Message));
                // Tolerant mode returns SelectLicenseType.Error (-1), so callers can tell a
                // failure apart from Unknown.
                if(this.InTolerantMode)
                {
                    this.Log(2, "Swallowing exception due to Tolerant mode (returning Error instead");
                    this.SetLastError(e.Message);
                    return SelectLicenseType.Error;
                }
                else
                {
                    throw;
                }
            }
        }

        // CONSIDERS MODE - swallowing errors and returning Empty in Tolerant mode
        private Guid ParseGuidConsideringMode(string guidString)
        {
            try
            {
                // Guid.Parse throws for a null or malformed string, and both cases go to the catch
                // below.
                return Guid.Parse(guidString);
            }
            catch (Exception e)
            {
                Log(1, string.Format("Exception: {0}", e.Message));
                if (InTolerantMode)
                {
                    Log(1, "Swallowing exception due to Tolerant mode (returning Guid.Empty instead)");
                    this.SetLastError(e.Message);
                    return Guid.Empty;
                }
                else
                {
                    throw;
                }
            }
        }

        public void Dispose()
        {
            // Logged before the lock is taken, while the writer is still open.
            this.Log(0, "Dispose");

            // A second Dispose finds the dictionary empty and the writer null, so it changes
            // nothing.
            lock (m_productLicensesLock)
            {
                foreach (ProductLicense license in this.m_productLicenses.Values)
                {
                    // Open manual licenses and still-tracked features are logged before disposal,
                    // while they can still be listed.
                    if (this.Logging)
                    {
                        if (license.IsManualLicense)
                        {
                            this.Log(1, string.Format("Disposing of open manual license for Product ID {0}", license.ProductID));
                        }
                        List<Guid> openFGuids = license.FeaturesBeingTracked();
                        if (openFGuids.Count > 0)
                        {
                            this.Log(1, string.Format("Open features for Product ID {0}", license.ProductID));
                            foreach (Guid fGuid in openFGuids)
                            {
                                this.Log(2, fGuid.ToString());
                            }
                        }
                    }
                    // Disposing the license ends its tracked features and stops any heartbeat. The
                    // loop only reads the dictionary, so clearing waits until after it.
                    license.Dispose();
                }
                this.m_productLicenses.Clear();

                // Closed inside both locks so no operation or other thread can log to a closed writer.
                lock (this.m_logWriterLock)
                {
                    // The license lock is always taken before the log lock, and Log never takes
                    // the license lock, so this nesting cannot deadlock.
                    if (this.m_logWriter != null)
                    {
                        this.m_logWriter.Flush();
                        this.m_logWriter.Close();
                        this.m_logWriter = null;
                    }
                }
            }
        }
    } // class SelectServerConnect
} // namespace
