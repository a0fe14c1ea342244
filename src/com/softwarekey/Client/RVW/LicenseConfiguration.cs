using System;
using System.IO;
using Microsoft.Win32;

namespace com.softwarekey.Client.RVW
{
    /// <summary>
    /// Where the licences are kept and what the licence check allows.
    /// </summary>
    public static class LicenseConfiguration
    {
        /// <summary>
        /// Licences are kept in the registry, under the Protection key.
        /// </summary>
        public static bool IsRegistry
        {
            get { return true; }
        }

        public static RegistryKey CurrentRegistryKey
        {
            get { return Registry.CurrentUser; }
        }

        public static string ApplicationDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static string LicenseFilePath
        {
            get { return Path.Combine(ApplicationDirectory, "License.txt"); }
        }

        /// <summary>
        /// The building licence file that a site installs beside the program.
        /// </summary>
        public static string VolumeLicenseFilePath
        {
            get { return Path.Combine(ApplicationDirectory, "BuildingLicense.txt"); }
        }

        /// <summary>
        /// Off in the shipped configuration.
        /// </summary>
        public static bool AllowEvaluationPeriod = false;
    }
}
