// Stand-in for the licence server's client library (namespace Bentley.SelectServer.Client): LicenseClient,
// LicenseStatus, LicenseType and MessageLanguage, with only the members that SelectServerConnect calls.
// There is no licence server here, and the stand-in ALWAYS refuses: every start returns a status that
// SelectServerConnect does not accept, feature calls return a non-zero error code and GetStatus3 refuses.
// No key, setting or date changes that.
using System;
using System.Collections.Generic;

namespace Bentley.SelectServer.Client
{
    // The first three are the statuses a client accepts; the stand-in only ever returns the refusals after them.
    public enum LicenseStatus {OK, WARNING_SITE_NAME_MISMATCH, WARNING_NO_BORROW_POSSIBLE, ERROR_INVALID_PRODUCT_ID, ERROR_NOT_CONFIGURED};

    // Same numbers as Bentley.Structural.SelectClient.SelectLicenseType, which casts from it
    public enum LicenseType {Unknown, Commercial, Academic, HomeUse, Trial, Evaluation};

    public enum MessageLanguage {English};

    public static class LicenseClient
    {
        // Error codes of the feature calls; zero would be success and is never returned
        private const int ERROR_INVALID_FEATURE = 1;
        private const int ERROR_UNKNOWN_USAGE = 2;
        private const int ERROR_UNKNOWN_TRACK_HANDLE = 3;

        private static readonly Object s_lock = new Object();
        // Key = ProductID, Value = activation period in days given by SetActivationPeriod
        private static Dictionary<int, int> s_activationPeriods = new Dictionary<int, int>();
        // Key = ProductID, Value = status of the last start or query, shown by DisplayStatusMessage
        private static Dictionary<int, LicenseStatus> s_lastStatus = new Dictionary<int, LicenseStatus>();

        public static void SetActivationPeriod(int productID, int days)
        {
            lock (s_lock)
            {
                s_activationPeriods[productID] = days;
            }
        }

        // The stand-in holds no server name and no site activation key for any product
        public static bool IsConfigured(int productID, string productVersion, string productFeatures)
        {
            return false;
        }

        public static LicenseStatus StartDesktopLicense4(int productID, string productVersion, int licenseTimeIncrement,
                                                         string productFeatures, IntPtr parentWindow, out Guid usageGuid)
        {
            usageGuid = Guid.Empty; // no usage is ever granted
            return Refuse(productID);
        }

        public static LicenseStatus StartServerLicense4(int productID, string productVersion, int licenseTimeoutMinutes,
                                                        object unusedArgument1, object unusedArgument2, object unusedArgument3,
                                                        string productFeatures, IntPtr parentWindow, out Guid usageGuid)
        {
            usageGuid = Guid.Empty; // no usage is ever granted
            return Refuse(productID);
        }

        public static LicenseStatus GetStatus3(int productID, string productFeatures)
        {
            return Refuse(productID);
        }

        // No licence is ever held, so the type of every product's licence is unknown
        public static LicenseType GetLicenseType(int productID, string productVersion, string productFeatures)
        {
            return LicenseType.Unknown;
        }

        public static int MarkFeature(Guid usageGuid, Guid featureGuid)
        {
            return FeatureError(featureGuid);
        }

        public static int StartFeature(Guid usageGuid, Guid featureGuid, out int durationTrackHandle)
        {
            durationTrackHandle = 0;
            return FeatureError(featureGuid);
        }

        // No feature is ever tracked, so no handle is known
        public static int EndFeature(int durationTrackHandle)
        {
            return ERROR_UNKNOWN_TRACK_HANDLE;
        }

        public static void DisplayStatusMessage(IntPtr parentWindow, int productID, string productFeatures, string productLabel,
                                                string appStatus, MessageLanguage language)
        {
            LicenseStatus status;
            int days;
            lock (s_lock)
            {
                status = s_lastStatus.ContainsKey(productID) ? s_lastStatus[productID] : Refuse(productID);
                days = s_activationPeriods.ContainsKey(productID) ? s_activationPeriods[productID] : 0;
            }
            Console.Error.WriteLine(string.Format("No license for product {0}{1} ({2}, activation period {3} days): {4} will {5}",
                                                  productID, string.IsNullOrEmpty(productFeatures) ? "" : " [" + productFeatures + "]",
                                                  status, days, productLabel, appStatus));
        }

        private static LicenseStatus Refuse(int productID)
        {
            LicenseStatus status = productID > 0 ? LicenseStatus.ERROR_NOT_CONFIGURED : LicenseStatus.ERROR_INVALID_PRODUCT_ID;
            lock (s_lock)
            {
                s_lastStatus[productID] = status;
            }
            return status;
        }

        // The stand-in grants no usage, so even a valid feature belongs to an unknown usage
        private static int FeatureError(Guid featureGuid)
        {
            return featureGuid == Guid.Empty ? ERROR_INVALID_FEATURE : ERROR_UNKNOWN_USAGE;
        }
    }
}
