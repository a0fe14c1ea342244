using System;
using System.Security;

namespace com.softwarekey.Client.RVW
{
    /// <summary>
    /// A named flag with a separate label; only the label and the enabled state can change after
    /// construction.
    /// </summary>
    public class Feature
    {
        #region Properties and Accessors
        private bool m_Enabled;
        private string m_Name = String.Empty;
        private string m_DisplayName = String.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="name">Feature name string.</param>
        /// <param name="enabled">if enabled this should be true otherwise false.</param>
        public Feature(string name, bool enabled)
        {
            this.m_Name = name;
            this.m_Enabled = enabled;
            // The display name defaults to the feature name.
            this.m_DisplayName = name;
        }

        /// <summary>
        /// Constructor to associate a different display name.
        /// </summary>
        /// <param name="name">Feature name string.</param>
        /// <param name="enabled">if enabled this should be true otherwise false.</param>
        /// <param name="displayName">A string to override the feature name as the display when a feature is enabled.</param>
        public Feature(string name, bool enabled, string displayName)
        {
            this.m_Name = name;
            this.m_DisplayName = displayName;
            this.m_Enabled = enabled;
        }
        #endregion
    
        /// <summary>
        /// The name of the feature.
        /// </summary>
        public string Name 
        {
            get 
            {
                return m_Name;
            }
        }

        /// <summary>
        /// The display name or friendly name for the feature.
        /// </summary>
        public string DisplayName 
        {
            get
            {
                return m_DisplayName;
            }
            set
            {
                m_DisplayName = value;
            }
        }

        /// <summary>
        /// Read-Write property to allow enabling or diabling a feature.
        /// </summary>
        public bool Enabled 
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                m_Enabled = value;
            }
        }
    }
}
