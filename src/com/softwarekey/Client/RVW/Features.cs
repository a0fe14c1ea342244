using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;

namespace com.softwarekey.Client.RVW
{
    /// <summary>
    /// The licence's features, keyed by name.
    /// </summary>
    public class Features
    {
        private Dictionary<string, Feature> m_Features = new Dictionary<string, Feature>();

        public Dictionary<string, Feature> ListFeatures
        {
            get { return m_Features; }
        }

        public void AddFeature(Feature feature)
        {
            m_Features[feature.Name] = feature;
        }

        /// <summary>
        /// The name with a space before each inner capital, so HadesHollow shows as "Hades Hollow".
        /// </summary>
        public static string GetDisplayName(Enum value)
        {
            return Regex.Replace(value.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
        }

        /// <summary>
        /// Reads the feature's flag, an element named after it under the options node. False when
        /// the node or the flag is missing.
        /// </summary>
        public static bool GetFeatureEnabled(XmlNode options, LicenseFeatures feature)
        {
            XmlNode flag = options == null ? null : options.SelectSingleNode(feature.ToString());
            bool enabled;
            return flag != null && bool.TryParse(flag.InnerText.Trim(), out enabled) && enabled;
        }
    }
}
