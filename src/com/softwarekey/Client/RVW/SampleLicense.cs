using System;
using System.IO;
using System.Linq;
using com.softwarekey.Client.Licensing;

namespace com.softwarekey.Client.RVW
{
    /// <summary>
    /// The product's licence, kept in the current user's registry under the Protection key.
    /// </summary>
    public class SampleLicense : StoredLicense
    {
        protected const string ProtectionKey = "Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection";

        protected SampleLicense() : base(LicenseConfiguration.CurrentRegistryKey)
        {
        }

        /// <summary>
        /// The licence server that SoftwareProtection.IsPrivateServer picks.
        /// </summary>
        protected static string Server
        {
            get { return SoftwareProtection.IsPrivateServer ? "private" : "shared"; }
        }
    }

    /// <summary>
    /// The full licence, activated online with a licence id and password.
    /// </summary>
    public class SampleReadOnlyLicense : SampleLicense
    {
        private const string StoreKey = ProtectionKey + "\\License";

        public bool LoadLicense()
        {
            return Load(StoreKey);
        }

        public bool ActivateOnline(int licenseId, string password)
        {
            LicenseID = licenseId;
            return CallServer(Server, "activation") && Save(StoreKey);
        }

        public bool DeactivateOnline()
        {
            return CallServer(Server, "deactivation") && RemoveLicense();
        }

        public bool RemoveLicense()
        {
            return Delete(StoreKey);
        }
    }

    /// <summary>
    /// A licence made on this machine: the evaluation, or the building licence once its file is
    /// bound to this installation. An evaluation is also kept in an alias place, so removing the
    /// stored licence does not start a fresh evaluation.
    /// </summary>
    public class SampleSelfSignedLicense : SampleLicense
    {
        private const string StoreKey = ProtectionKey + "\\SelfSigned";
        private const string AliasKey = "Software\\Wow6432Node\\Norlavex Inc\\Aliases\\Intermediate Challenge Pack RVW";
        private const int EvaluationDays = 30;
        private const int InvalidFile = 9006;

        public bool LoadLicense()
        {
            return Load(StoreKey) || (LastError.ErrorNumber == LicenseError.NotFound && Load(AliasKey));
        }

        public bool CreateFreshEvaluation()
        {
            IsEvaluation = true;
            EffectiveStartDate = DateTime.UtcNow;
            EffectiveEndDate = EffectiveStartDate.AddDays(EvaluationDays);
            return Save(StoreKey) && Save(AliasKey);
        }

        /// <summary>
        /// Reads the building licence file. A file already bound to this installation is ready;
        /// otherwise its one-time activation goes to the licence server.
        /// </summary>
        public bool InitializeVolumeLicense()
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(LicenseConfiguration.VolumeLicenseFilePath);
            }
            catch (IOException)
            {
                LastError = new LicenseError(LicenseError.NotFound, "The building licence file was not found.");
                return false;
            }
            int licenseId;
            string id = lines.Where(line => line.StartsWith("LicenseID=")).Select(line => line.Substring(10)).FirstOrDefault();
            if (!int.TryParse(id, out licenseId))
            {
                LastError = new LicenseError(InvalidFile, "The building licence file could not be read.");
                return false;
            }
            SampleSelfSignedLicense bound = new SampleSelfSignedLicense();
            if (bound.Load(StoreKey) && bound.LicenseID == licenseId && bound.InstallationID == ThisInstallation)
            {
                return true;
            }
            LicenseID = licenseId;
            return CallServer(Server, "building licence activation") && Save(StoreKey);
        }

        public bool RemoveLicense(bool removeAliases)
        {
            return Delete(StoreKey) && (!removeAliases || RemoveAliases());
        }

        public bool RemoveAliases()
        {
            return Delete(AliasKey);
        }

        public bool DeleteAliases()
        {
            return RemoveAliases();
        }
    }
}
