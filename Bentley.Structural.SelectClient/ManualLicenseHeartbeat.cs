/*
 * Keeps a server license checked out by requesting it again on a timer. CheckoutLicense calls
 * LicenseClient.StartServerLicense4 and stores the returned status and usage GUID. StartHeartbeat
 * repeats that call on a thread-pool timer at 90% of the timeout, so the license is renewed before
 * it lapses. Callers read UsageGuid and LastLicenseStatus to get the latest result, and
 * StopHeartbeat or Dispose ends the timer.
 */
using System;
using System.Threading;
using Bentley.SelectServer.Client;

namespace Bentley.Structural.SelectClient
{

    internal class ManualLicenseHeartbeat : IDisposable
    {
        private System.Threading.Timer m_heartBeatTimer = null;
        private int m_productID = 0;
        private string m_productVersion = null;
        private int m_licenseTimeoutMinutes = 0;
        private string m_productFeatures = null;

        private Guid m_usageGuid = Guid.Empty;
        public Guid UsageGuid {get{ return m_usageGuid;}}

        private LicenseStatus m_lastLicenseStatus;
        public LicenseStatus LastLicenseStatus {get{ return m_lastLicenseStatus; }}

        public ManualLicenseHeartbeat(int productID, string productVersion, string productFeatures, int licenseTimeoutMinutes)
        {
            // A timeout below one minute is rejected, because StartHeartbeat would then have no
            // usable renewal period.
            if (licenseTimeoutMinutes < 1)
            {
                throw new Exception("License timeout must be at least 1 minute");
            }
            
            this.m_productID = productID;
            this.m_productVersion = productVersion;
            this.m_productFeatures = productFeatures;
            this.m_licenseTimeoutMinutes = licenseTimeoutMinutes;
        }

        public LicenseStatus CheckoutLicense()
        {
            // Each call overwrites both fields, so UsageGuid and LastLicenseStatus always come
            // from the most recent checkout, whether that was the first call or a later heartbeat.
            this.m_lastLicenseStatus = LicenseClient.StartServerLicense4(this.m_productID, this.m_productVersion, this.m_licenseTimeoutMinutes,
                                                                         null, null, null, 
                                                                         this.m_productFeatures, System.IntPtr.Zero, 
                                                                         out this.m_usageGuid);
            return this.m_lastLicenseStatus;
        }

        public void StartHeartbeat()
        {
            int dueTime = 0;
            // Renewal happens at 90% of the timeout. With 10 minutes, 0.9 * 10 * 60 * 1000 =
            // 540000 ms, so each renewal lands one minute before expiry.
            int period = (int)(0.9 * this.m_licenseTimeoutMinutes * 60 * 1000);
            // A dueTime of 0 fires the first beat right away, so a checkout made just before this
            // is repeated at once.
            m_heartBeatTimer = new Timer(BeatOnce, null, dueTime, period);
        }

        public void StopHeartbeat()
        {
            // This uses the timer field directly, so StartHeartbeat must have run first.
            this.m_heartBeatTimer.Change(-1, -1); // stops the timer forever
            this.Dispose();
        }

        /// <summary>
        /// Runs on a thread-pool thread. A failed renewal is swallowed rather than escaping the
        /// timer thread, and the next period tries again.
        /// </summary>
        private void BeatOnce(Object state)
        {
            try
            {
                CheckoutLicense(); // heartbeat
            }
            catch (Exception) { } // this should never happen, but we do not want to crash the heartbeat
        }

        public void Dispose()
        {
            if (this.m_heartBeatTimer != null)
            {
                this.m_heartBeatTimer.Dispose();
            }
        }
    } // end class ManualLicenseHeartbeat
} // end namespace
