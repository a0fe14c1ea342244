// Replacement for the licensing library (namespace com.softwarekey.Client.Licensing), written from
// the calls the product makes. It keeps a licence as plain values under a registry key of this
// machine, loads it, and checks its effective dates and that it belongs to this installation.
// The licence server is a stand-in that refuses every call. It makes no licence or key.
using System;
using System.Globalization;
using Microsoft.Win32;

namespace com.softwarekey.Client.Licensing
{
    public class LicenseError
    {
        public const int NotFound = 9200, LoadFailed = 9201, NotYetEffective = 9202, Expired = 9203,
            OtherInstallation = 9204, WebServiceError = 9102;

        /// <summary>The extended number of the licence server's refusal.</summary>
        public const int ServerRefused = 5001;

        public int ErrorNumber { get; private set; }
        public string ErrorString { get; private set; }
        public int ExtendedErrorNumber { get; private set; }

        public LicenseError()
        {
            ErrorString = string.Empty;
        }

        public LicenseError(int errorNumber, string errorString, int extendedErrorNumber = 0)
        {
            ErrorNumber = errorNumber;
            ErrorString = errorString;
            ExtendedErrorNumber = extendedErrorNumber;
        }

        public override string ToString()
        {
            return ErrorString;
        }

        /// <summary>The wording of a licence server error, or an empty string for a number it does not know.</summary>
        public static string GetWebServiceErrorMessage(int extendedErrorNumber)
        {
            return extendedErrorNumber == ServerRefused ? "The licence server refused the request." : string.Empty;
        }
    }

    public class Customer
    {
        public string FirstName = string.Empty, LastName = string.Empty, CompanyName = string.Empty;
        public bool Unregistered;
    }

    public class ProductOption
    {
        public string CustomData = string.Empty;
    }

    /// <summary>Stand-in for the licence server: every call is refused.</summary>
    public static class LicenseServer
    {
        public static bool Call(string server, string request, out LicenseError error)
        {
            error = new LicenseError(LicenseError.WebServiceError,
                "The " + server + " licence server refused the " + request + ".", LicenseError.ServerRefused);
            return false;
        }
    }

    /// <summary>A licence kept under a registry key as plain values.</summary>
    public class StoredLicense
    {
        readonly RegistryKey root;
        bool loaded;

        public LicenseError LastError = new LicenseError();
        public Customer Customer = new Customer();
        public ProductOption ProductOption = new ProductOption();
        public int LicenseID;
        public int LicenseCounter;
        public string InstallationID = ThisInstallation;
        public string InstallationName = string.Empty;
        public string Product = string.Empty;
        public string LicenseeName = string.Empty, LicenseeEmail = string.Empty, LicenseCustomData = string.Empty;
        public DateTime EffectiveStartDate, EffectiveEndDate;
        public bool IsEvaluation;

        /// <summary>This machine's installation.</summary>
        public static string ThisInstallation
        {
            get { return Environment.MachineName; }
        }

        protected StoredLicense(RegistryKey root)
        {
            this.root = root;
        }

        /// <summary>Reads the licence kept at path: 9200 when there is none, 9201 when it can't be read.</summary>
        protected bool Load(string path)
        {
            loaded = false;
            try
            {
                using (RegistryKey key = root.OpenSubKey(path))
                {
                    if (key == null)
                    {
                        LastError = new LicenseError(LicenseError.NotFound, "No licence is stored on this machine.");
                        return false;
                    }
                    Func<string, string> get = name => (string)key.GetValue(name, string.Empty);
                    LicenseID = int.Parse(get("LicenseID"), CultureInfo.InvariantCulture);
                    LicenseCounter = int.Parse(get("LicenseCounter"), CultureInfo.InvariantCulture);
                    InstallationID = get("InstallationID");
                    InstallationName = get("InstallationName");
                    Product = get("Product");
                    LicenseeName = get("LicenseeName");
                    LicenseeEmail = get("LicenseeEmail");
                    LicenseCustomData = get("LicenseCustomData");
                    ProductOption.CustomData = get("ProductOptionCustomData");
                    Customer.FirstName = get("FirstName");
                    Customer.LastName = get("LastName");
                    Customer.CompanyName = get("CompanyName");
                    Customer.Unregistered = bool.Parse(get("Unregistered"));
                    IsEvaluation = bool.Parse(get("IsEvaluation"));
                    EffectiveStartDate = DateTime.Parse(get("EffectiveStartDate"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToUniversalTime();
                    EffectiveEndDate = DateTime.Parse(get("EffectiveEndDate"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToUniversalTime();
                }
            }
            catch (Exception e)
            {
                LastError = new LicenseError(LicenseError.LoadFailed, "The stored licence could not be read: " + e.Message);
                return false;
            }
            loaded = true;
            LastError = new LicenseError();
            return true;
        }

        protected bool Save(string path)
        {
            using (RegistryKey key = root.CreateSubKey(path))
            {
                key.SetValue("LicenseID", LicenseID.ToString(CultureInfo.InvariantCulture));
                key.SetValue("LicenseCounter", LicenseCounter.ToString(CultureInfo.InvariantCulture));
                key.SetValue("InstallationID", InstallationID);
                key.SetValue("InstallationName", InstallationName);
                key.SetValue("Product", Product);
                key.SetValue("LicenseeName", LicenseeName);
                key.SetValue("LicenseeEmail", LicenseeEmail);
                key.SetValue("LicenseCustomData", LicenseCustomData);
                key.SetValue("ProductOptionCustomData", ProductOption.CustomData);
                key.SetValue("FirstName", Customer.FirstName);
                key.SetValue("LastName", Customer.LastName);
                key.SetValue("CompanyName", Customer.CompanyName);
                key.SetValue("Unregistered", Customer.Unregistered.ToString());
                key.SetValue("IsEvaluation", IsEvaluation.ToString());
                key.SetValue("EffectiveStartDate", EffectiveStartDate.ToString("o", CultureInfo.InvariantCulture));
                key.SetValue("EffectiveEndDate", EffectiveEndDate.ToString("o", CultureInfo.InvariantCulture));
            }
            return true;
        }

        protected bool Delete(string path)
        {
            root.DeleteSubKeyTree(path, false);
            return true;
        }

        /// <summary>Asks the licence server; the stand-in refuses, and the refusal becomes LastError.</summary>
        protected bool CallServer(string server, string request)
        {
            LicenseError error;
            bool answered = LicenseServer.Call(server, request, out error);
            LastError = error;
            return answered;
        }

        /// <summary>A loaded licence is valid between its effective dates, on the installation it belongs to.</summary>
        public bool Validate()
        {
            if (!loaded)
            {
                return false;
            }
            if (EffectiveStartDate > DateTime.UtcNow)
            {
                LastError = new LicenseError(LicenseError.NotYetEffective, "The licence is not effective yet.");
            }
            else if (EffectiveEndDate < DateTime.UtcNow)
            {
                LastError = new LicenseError(LicenseError.Expired, "The licence has expired.");
            }
            else if (InstallationID != ThisInstallation)
            {
                LastError = new LicenseError(LicenseError.OtherInstallation, "The licence belongs to another installation.");
            }
            else
            {
                LastError = new LicenseError();
                return true;
            }
            return false;
        }
    }
}
