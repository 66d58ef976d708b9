/*
 * Holds one product's checked-out license and the feature usage recorded against it. StartFeature
 * and EndFeature open and close duration tracking through LicenseClient, keeping the returned
 * handle for each feature GUID. MarkFeature records a one-off use and can be limited to once per
 * session. The feature calls pass their LicenseClient result code to HandleSelectErrorCode, which
 * turns a non-zero code into an exception. A license that holds a heartbeat is a manual one:
 * UpdateFromHeartbeat copies the heartbeat's latest usage GUID and status, and Dispose ends open
 * tracking and stops the heartbeat.
 */
using System;
using System.Collections.Generic;
using Bentley.SelectServer.Client;

namespace Bentley.Structural.SelectClient
{
    // some C# properties for future-proofing
    internal class ProductLicense : IDisposable
    {
        public int ProductID { get; private set; }
        public Guid UsageGuid { get; private set; }
        public string Version { get; private set; }
        public string Features { get; private set; }
        public LicenseStatus LastLicenseStatus { get; private set; }
        public ManualLicenseHeartbeat ManualHeartBeat { get; private set; }

        /// <summary>
        /// The presence of a heartbeat is what makes a license manual; passing null to the
        /// constructor makes it an auto license.
        /// </summary>
        public bool IsManualLicense { get { return this.ManualHeartBeat != null; } }
        public bool IsAutoLicense { get { return !this.IsManualLicense; } }

        // Dictionary Key = FeatureGUID, Value = DurationTrackHandle
        private Dictionary<Guid, int> m_featureDurationTrackDictionary = new Dictionary<Guid, int>();

        // Dictionary Key = FeatureGUID, Value = Bool AlreadyMarked
        private Dictionary<Guid, bool> m_markFeatureDictionary = new Dictionary<Guid, bool>();

        public ProductLicense(int productID, Guid usageGuid, string version, string features, LicenseStatus licenseStatus,
                              ManualLicenseHeartbeat heartbeat)
        {
            this.ProductID = productID;
            this.UsageGuid = usageGuid;
            this.Version = version;
            this.Features = features;
            this.LastLicenseStatus = licenseStatus;
            this.ManualHeartBeat = heartbeat;
        }

        public void StartFeature(Guid featureGUID)
        {
            // A feature can have only one open tracking handle, so a second start fails before any
            // server call is made.
            if (this.m_featureDurationTrackDictionary.ContainsKey(featureGUID))
            {
                String message = string.Format("Feature {0} is already being duration tracked - cannot restart tracking",
                                               featureGUID);
                throw new Exception(message);
            }

            int durationTrackHandle = 0;
            int errorCode = LicenseClient.StartFeature(this.UsageGuid, featureGUID, out durationTrackHandle);
            this.HandleSelectErrorCode(errorCode);
            // The handle is stored only after the error check passes, so a failed start leaves no
            // entry and can be retried.
            this.m_featureDurationTrackDictionary.Add(featureGUID, durationTrackHandle);
        }

        internal void EndFeature(Guid featureGUID)
        {
            int durationTrackHandle = 0;
            if (this.m_featureDurationTrackDictionary.ContainsKey(featureGUID))
            {
                durationTrackHandle = this.m_featureDurationTrackDictionary[featureGUID];
            }
            else
            {
                String message = string.Format("Feature {0} is not being duration tracked - cannot end tracking",
                                               featureGUID);
                throw new Exception(message);
            }

            int errorCode = LicenseClient.EndFeature(durationTrackHandle);
            // The entry is removed before the error check, so even when the server reports an
            // error the feature stops counting as tracked and can be started again.
            this.m_featureDurationTrackDictionary.Remove(featureGUID);
            this.HandleSelectErrorCode(errorCode);
        }

        internal void MarkFeature(Guid featureGUID, bool uniquePerSession = false)
        {
            // A feature under duration tracking cannot also be marked.
            if (this.m_featureDurationTrackDictionary.ContainsKey(featureGUID))
            {
                String message = string.Format("Feature {0} is being duration tracked - cannot also mark the feature",
                                               featureGUID);
                throw new Exception(message);
            }

            // Only uniquePerSession calls look at the record. A plain mark always goes to the
            // server and is never recorded, so an earlier plain mark does not suppress a later
            // unique one.
            if (uniquePerSession && this.m_markFeatureDictionary.ContainsKey(featureGUID))
            {
                return; // already done, no need to do it twice
            }

            int errorCode = LicenseClient.MarkFeature(this.UsageGuid, featureGUID);
            this.HandleSelectErrorCode(errorCode);
            if (uniquePerSession)
            {
                // The mark is recorded only after success, so a failed unique mark is sent again
                // on the next call.
                this.m_markFeatureDictionary[featureGUID] = true;
            }
        }

        internal List<Guid> FeaturesBeingTracked()
        {
            // Returns a copy of the keys, so callers may end features while iterating over the
            // list.
            return new List<Guid>(this.m_featureDurationTrackDictionary.Keys);
        }

        public LicenseType GetLicenseType()
        {
            return LicenseClient.GetLicenseType(this.ProductID, this.Version, this.Features);
        }

        public void UpdateFromHeartbeat()
        {
            if (!this.IsManualLicense)
            {
                return; // only manual licenses need updating
            }

            // The heartbeat renews on its own timer, so these values can change between calls.
            // Feature calls send UsageGuid to the server and need the latest value.
            this.UsageGuid = this.ManualHeartBeat.UsageGuid;
            this.LastLicenseStatus = this.ManualHeartBeat.LastLicenseStatus;
        }

        private void HandleSelectErrorCode(int errorCode)
        {
            if (errorCode == 0)
            {
                return; // on success we do not need to do anything
            }

            // Any non-zero code becomes an exception; for example, code 5 gives the message
            // SELECTserver error (code = 5).
            string message = string.Format("SELECTserver error (code = {0})", errorCode);
            throw new Exception(message);
        }
        
        public void Dispose()
        {
            if (this.m_featureDurationTrackDictionary == null) { return; } // already disposed
        
            if (this.m_featureDurationTrackDictionary.Count > 0)
            {
                // The keys are copied first because EndFeature removes entries, and changing a
                // Dictionary while enumerating it throws.
                List<Guid> FGuidList = new List<Guid>(this.m_featureDurationTrackDictionary.Keys);
                foreach (Guid FGuid in FGuidList)
                {
                    try
                    {
                        // Errors are swallowed so one failed end does not stop the rest;
                        // EndFeature drops the entry even when it fails.
                        this.EndFeature(FGuid);
                    }
                    catch(Exception) {}
                }
            }

            this.m_featureDurationTrackDictionary.Clear();
            this.m_markFeatureDictionary.Clear();

            if (this.IsManualLicense)
            {
                try
                {
                    // Heartbeat errors are ignored so the field reset below still runs.
                    this.ManualHeartBeat.StopHeartbeat();
                    this.ManualHeartBeat.Dispose();
                }
                catch(Exception) {}
            }

            // dispose of pointers - in case the garbage collector is imperfect
            this.m_featureDurationTrackDictionary = null;
            // With the dictionaries null, a second Dispose returns at the first check; the feature
            // methods need them, so they must not be called after this.
            this.m_markFeatureDictionary = null;
            this.ProductID = 0;
            this.UsageGuid = Guid.Empty;
            this.Version = null;
            this.Features = null;
        }
    } // class ProductLicense
} // namespace
