/*
 * Loads, validates and reports the product license for a Unity scene, choosing between a building
 * (volume) license, an online-activated read-only license and a self-signed evaluation license. At
 * startup, CheckAndAlertLicenceInfo prepares registry keys, picks a load path from the volume
 * license file and the license type stored in the registry, and then pushes status, license
 * details and button states to _SoftwareProtectionGUI. ActivateOnline, DeActivate and FixLicense
 * change the license state, reload it and refresh the same GUI. The reload methods set
 * m_CurrentLicense, the static validity and evaluation flags and LicenseStatus, and
 * RefreshLicenseStatus and UpdateLicenseStatusProperty read those back. Two values, the last
 * active license type and the private-server flag, live in the registry so they survive restarts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

// Import SoftwareKey Licensing Libraries
using com.softwarekey.Client.Licensing;
using Microsoft.Win32;

using UnityEngine;


namespace com.softwarekey.Client.RVW
{
    public class SoftwareProtection : MonoBehaviour
    {

        /// <summary>
        /// Severity tags for feature lines. UpdateStatus_UI uses only Ok and Unavailable, turning
        /// them into text through the enum's ToString.
        /// </summary>
        internal enum LicenseStatusIcon
        {
            None = -1,
            Ok,
            Error,
            Information,
            Unavailable,
            Warning,
        }
        /// <summary>
        /// License kinds. Their names, not their numbers, are written to and compared with the
        /// LastActiveLicenseType registry value, so renaming a member changes what is stored.
        /// </summary>
        public enum RVWLicenseType
        {
            NA = 0,
            Evaluation = 1,
            Full = 2,
            Building = 3,
            Custom = 4,
        }

        /// <summary>
        /// The license that validation and status text are based on. It points at m_License,
        /// m_EvaluationLicense or m_VolumeLicense, depending on which reload path ran last.
        /// </summary>
        private SampleLicense m_CurrentLicense;
        /// <summary>
        /// Read-only license that activation and deactivation go through. It is replaced by a new
        /// object on every reload and activation attempt.
        /// </summary>
        private SampleReadOnlyLicense m_License;
        private SampleSelfSignedLicense m_EvaluationLicense;
        private SampleSelfSignedLicense m_VolumeLicense;

        /// <summary>
        /// These flags are static, so every instance shares them and they keep their values until
        /// the next reload sets them again.
        /// </summary>
        private static bool m_IsLicenseValid = false;
        private static bool m_IsEvaluation = false;
        private static bool m_IsVolumeLicense = false;

        private static bool m_showExpiryWarning = false;
        public Features AllFeatures
        {
            get { return m_Features; }
        }
        public static bool IsEvaluation
        {
            get
            {
                return m_IsEvaluation;
            }
        }

        public static bool IsLicenseValid
        {
            get
            {
                return m_IsLicenseValid;
            }
        }

        public static bool ShowExpiryWarning
        {
            get
            {
                return m_showExpiryWarning;
            }
        }
        public SampleLicense License
        {
            get { return m_CurrentLicense; }
        }
        private static string m_LicenseStatus = string.Empty;

        public static string LicenseStatus { get { return m_LicenseStatus; } set { m_LicenseStatus = value; } }

        /// <summary>
        /// Builds display text from m_License's customer record, even when the evaluation or volume
        /// license is current. The word UNREGISTERED is matched in any letter case, so a first name
        /// "unregistered" also gives "Unregistered". For example, first name Ann, last name Lee and
        /// company Acme give "Ann Lee", a newline, then "Acme".
        /// </summary>
        public string LicenseRegistrationInfo
        {
            get
            {
                StringBuilder customerData = new StringBuilder();
                if (m_License.Customer.Unregistered ||
                    (!string.IsNullOrEmpty(m_License.Customer.FirstName) && m_License.Customer.FirstName.ToUpperInvariant() == "UNREGISTERED") ||
                    (!string.IsNullOrEmpty(m_License.Customer.LastName) && m_License.Customer.LastName.ToUpperInvariant() == "UNREGISTERED") ||
                    (!string.IsNullOrEmpty(m_License.Customer.CompanyName) && m_License.Customer.CompanyName.ToUpperInvariant() == "UNREGISTERED"))
                {
                    customerData.Append("Unregistered");
                }
                else
                {
                    if (!string.IsNullOrEmpty(m_License.Customer.FirstName))
                    {
                        customerData.Append(m_License.Customer.FirstName + " ");
                    }
                    if (!string.IsNullOrEmpty(m_License.Customer.LastName))
                    {
                        customerData.Append(m_License.Customer.LastName + Environment.NewLine);
                    }
                    if (!string.IsNullOrEmpty(m_License.Customer.CompanyName))
                    {
                        customerData.Append(m_License.Customer.CompanyName);
                    }
                }
                // If every name field was empty, nothing was appended, so the text falls back to
                // "Unregistered" instead of an empty string.
                if (customerData.Length == 0)
                {
                    customerData.Append("Unregistered");
                }
                return customerData.ToString();
            }
        }

        private string[] m_PrintLines = new string[] { "" };
        private Encoding m_Encoder = Encoding.UTF8;

        private string m_WarningMessage = string.Empty;
        Features m_Features = new Features();

        /// <summary>
        /// Day count below which ShowExpiryWarning turns on. RefreshLicenseStatus compares it with
        /// the rounded number of days left.
        /// </summary>
        double m_ExpiryWarningThreshold = 14;


        /// <summary>
        /// GUI component this class reports to. It must be assigned before Start runs, because the
        /// startup coroutine calls it immediately.
        /// </summary>
        public SoftwareProtectionLegacyGUI _SoftwareProtectionGUI;

        /// <summary>
        /// Status lines rebuilt by UpdateStatus_UI. _LicenseInfo is cleared on each call, while
        /// _FeatureInfo only has lines added to it.
        /// </summary>
        List<string> _LicenseInfo = new List<string>();
        List<string> _FeatureInfo = new List<string>();

        bool _ShowLicenseWindow = false;

        void Start()
        {
            StartCoroutine(CheckAndAlertLicenceInfo());
        }
        /// <summary>
        /// Startup sequence. Each yield return null lets one frame pass so the GUI can redraw
        /// between the registry check, the license load and the final StartLoad call.
        /// </summary>
        IEnumerator CheckAndAlertLicenceInfo()
        {

            _SoftwareProtectionGUI.windowIsActive = true;
            _SoftwareProtectionGUI.ShowLicenseFix(false);
            yield return null;
            // CheckAndCreateRegKey returns true or throws, so in registry mode any access failure
            // lands in the catch below. There the repair button is shown and loading starts
            // without a license reload.
            if (LicenseConfiguration.IsRegistry)
            {
                try
                {
                    if (CheckAndCreateRegKey("Software\\Wow6432Node") == true &&
                    CheckAndCreateRegKey("Software\\Wow6432Node\\Norlavex Inc") == true &&
                    CheckAndCreateRegKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW") == true &&
                    CheckAndCreateRegKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection") == true)
                    {
                        Console.WriteLine("Successfully able to access registry!");
                    }

                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                    _SoftwareProtectionGUI.SetStatusUpdateMessage("License could not be loaded. Please install the software again with Admin privileges, or click on the Repair License button below.", false);
                    _SoftwareProtectionGUI.ShowLicenseFix(true);
                    _SoftwareProtectionGUI.StartLoad();
                    yield break;
                }
            }

            bool status;

            //Check If Building license exists..
            if (File.Exists(LicenseConfiguration.VolumeLicenseFilePath))
            {

                m_IsVolumeLicense = true;
                _SoftwareProtectionGUI.SetActivateMessage("Building license exists. Remove and restart before activating online with license id and password", false);

                Debug.Log("Volume License file found. Loading..");
               
                status = ReloadVolumeLicense();

                //if building license work, we need to update the lastlicensetype update its not lost.
                if (status && LastActiveLicenseType != RVWLicenseType.Building.ToString())
                {
                    LastActiveLicenseType = RVWLicenseType.Building.ToString();
                }
                
            }
            else if (LastActiveLicenseType == RVWLicenseType.Building.ToString())
            {
                _SoftwareProtectionGUI.SetDeactivateMessage("Previously activated building license file not found!", true);


                Debug.Log("Volume License file not found.Proceeding with Default protocol..");
                //reload the volume license to check the systeminfo details.. and let the code proceed with giving preferences for the other options
                status = ReloadVolumeLicense();
                //Force Set the flag
                m_IsVolumeLicense = true;
            }
            else
            {
                //Know if proceeding with the volume license or custom license.    
                m_IsVolumeLicense = false;
                status = ReloadLicense();
            }
            Debug.Log("ReloadLicense -> status-> " + status + "-> " + m_WarningMessage);
            yield return null;
            UpdateStatus_UI();
            CheckAndEnable_DeActivateButton();
            CheckAndEnable_ActivateButton();
            // The license manager opens only when validation failed. A valid license just marks
            // the window inactive before loading continues.
            if (!m_IsLicenseValid)
            {
                Open_LicenseManagerWindow();
            }
            else
            {
                _SoftwareProtectionGUI.windowIsActive = false;
            }
            yield return null;
            _SoftwareProtectionGUI.StartLoad();
        }

        void Update()
        {
        }


        #region Legacy License GUI
        private void OnGUI()
        {
        }

        public void Open_LicenseManagerWindow()
        {
            _SoftwareProtectionGUI.ShowLicenseManager();

        }
        #endregion

        /// <summary>
        /// Checks the license server.
        /// </summary>
        /// <param name="licenseId"></param>
        /// <returns></returns>

        bool CheckLicenseServer(int licenseId)
        {

            if (licenseId >= 80000000)
            {
                return true;
            }
            else
            {
                return false;


            }
        }

        /// <summary>
        /// Activations the online.
        /// </summary>
        public void ActivateOnline()
        {
            StartCoroutine(ActivateOnline_Coroutine());
        }
        /// <summary>
        /// Activation flow: check the inputs, switch the server flag to match the license ID,
        /// activate through a fresh read-only license, then reload and refresh the GUI. Each early
        /// exit toggles the loading circle a second time, which hides the circle shown above.
        /// </summary>
        IEnumerator ActivateOnline_Coroutine()
        {
            bool successful = false;
            int licenseId = 0;
            string Message = string.Empty;
            string strLicenseID = _SoftwareProtectionGUI.GetLicenseIDInput().Trim();
            string strPassword = _SoftwareProtectionGUI.GetPasswordInput().Trim();
            string strInstallationName = _SoftwareProtectionGUI.GetInstallationNameInput().Trim();

            Debug.Log(strLicenseID + "/" + strInstallationName);

            _SoftwareProtectionGUI.ClearDeactivateMessage();
            _SoftwareProtectionGUI.ClearActivateMessage();

            _SoftwareProtectionGUI.ToggleLoadingCircle();

            if (string.IsNullOrEmpty(strLicenseID))
            {
                Message = "Please enter a License ID.";
                _SoftwareProtectionGUI.ClearDeactivateMessage();
                _SoftwareProtectionGUI.SetActivateMessage(Message, true);
                _SoftwareProtectionGUI.ToggleLoadingCircle();

                yield break;
            }

            // TryParse rejects non-digits such as "12a" and also numbers beyond Int32 range, so an
            // overlong ID gets the numbers-only message.
            if (!int.TryParse(strLicenseID, out licenseId))
            {
                Message = "The License ID may only contain numbers.";
                _SoftwareProtectionGUI.ClearDeactivateMessage();
                _SoftwareProtectionGUI.SetActivateMessage(Message, true);
                _SoftwareProtectionGUI.ToggleLoadingCircle();
                yield break;
            }
            if (string.IsNullOrEmpty(strPassword))
            {
                Message = "Enter your password.";
                _SoftwareProtectionGUI.ClearDeactivateMessage();
                _SoftwareProtectionGUI.SetActivateMessage(Message, true);
                _SoftwareProtectionGUI.ToggleLoadingCircle();

                yield break;
            }

            //Check the servertype to which the license belongs to... (Shared or Private..)

            IsPrivateServer_Prev = IsPrivateServer;

            // The flag is stored before m_License.ActivateOnline is called, and it is rolled back
            // if activation fails.
            IsPrivateServer = CheckLicenseServer(licenseId);
            m_License = new SampleReadOnlyLicense();

            m_License.InstallationName = strInstallationName;
            _SoftwareProtectionGUI.EnableButton_Activate(false);
            yield return null;

            successful = m_License.ActivateOnline(licenseId, strPassword);
            yield return null;
            bool isError;
            if (successful)
            {
                _SoftwareProtectionGUI.ClearActivationGUI();

                _SoftwareProtectionGUI.ClearDeactivateMessage();

                Message = "Activation Successful!";

                // After success, the license is reloaded from storage. This resets
                // m_CurrentLicense, the features and the validity flags from what the activation
                // saved.
                ReloadLicense();
                isError = false;
                _SoftwareProtectionGUI.ClearActivationGUI();


            }
            else
            {
                //reverts the server flag changes if there is an error.... (Assume the server version hasn't changed)
                IsPrivateServer = IsPrivateServer_Prev;

                Message = "Activation Failed." + GetLicenseErrorMesage(m_License);

                isError = true;
            }

            _SoftwareProtectionGUI.ToggleLoadingCircle();
            yield return null;
            _SoftwareProtectionGUI.ClearDeactivateMessage();
            _SoftwareProtectionGUI.SetActivateMessage(Message, isError);
            UpdateStatus_UI();
            CheckAndEnable_ActivateButton();
            CheckAndEnable_DeActivateButton();
        }


        /// <summary>
        /// Activate is enabled only while no valid license is loaded.
        /// </summary>
        void CheckAndEnable_ActivateButton()
        {
            if (!m_IsLicenseValid)
            {
                _SoftwareProtectionGUI.EnableButton_Activate(true);
            }
            else
            {
                _SoftwareProtectionGUI.EnableButton_Activate(false);
            }
        }
        /// <summary>
        /// Deactivate is enabled only for a valid, online-activated license. Evaluation and
        /// building licenses cannot be deactivated from here.
        /// </summary>
        void CheckAndEnable_DeActivateButton()
        {
            if (m_IsEvaluation || m_IsVolumeLicense || !m_IsLicenseValid)
            {
                _SoftwareProtectionGUI.EnableButton_Deactivate(false);
            }
            else
            {
                _SoftwareProtectionGUI.EnableButton_Deactivate(true);
            }
        }
        /// <summary>
        /// DeActivates this instance.
        /// </summary>
        public void DeActivate()
        {
            StartCoroutine(DeActivate_Coroutine());
        }

        /// <summary>
        /// Deactivation runs on whatever m_License currently is. Both success and failure are
        /// followed by ReloadLicense, so the GUI always shows the state after the attempt.
        /// </summary>
        IEnumerator DeActivate_Coroutine()
        {
            string Message = String.Empty;

            _SoftwareProtectionGUI.OnClickCancel();

            _SoftwareProtectionGUI.EnableButton_Deactivate(false);
            _SoftwareProtectionGUI.ToggleLoading_Deactivate();

            yield return null;

            bool sessionIsError;
            if (m_License.DeactivateOnline())
            {
                Message = "The license has been deactivated successfully.";
                sessionIsError = false;
            }
            else
            {
                Message = "The license was not deactivated.  Error: (" + m_License.LastError.ErrorNumber + ")" + m_License.LastError.ErrorString;
                sessionIsError = true;
            }
            yield return null;
            ReloadLicense();
            _SoftwareProtectionGUI.ClearActivateMessage();
            _SoftwareProtectionGUI.SetDeactivateMessage(Message, sessionIsError);
            yield return null;
            _SoftwareProtectionGUI.ToggleLoading_Deactivate();
            _SoftwareProtectionGUI.ClearActivationGUI();

            UpdateStatus_UI();
            CheckAndEnable_ActivateButton();
            CheckAndEnable_DeActivateButton();
        }

        /// <summary>
        /// Loads the activated license first and falls back to an evaluation license when that is
        /// allowed. It records the license type in the registry, rebuilds features and returns the
        /// result of RefreshLicenseStatus. That result is true only for a valid non-evaluation
        /// license.
        /// </summary>
        public bool ReloadLicense()
        {
            m_License = new SampleReadOnlyLicense();
            m_EvaluationLicense = new SampleSelfSignedLicense();
            // The error is read right after construction, before LoadLicense, so this warning
            // reflects the constructor's outcome.
            if (m_License.LastError.ErrorNumber == 9019)
            {
                m_WarningMessage = "Warning: (" + m_License.LastError.ErrorNumber + ") " + m_License.LastError.ErrorString;
            }

            // Starts from the read-only license as current and not evaluation. If the load fails
            // and evaluation is not allowed, these values stay in place, and validation and status
            // text then come from the failed read-only license.
            m_CurrentLicense = m_License;
            m_IsEvaluation = false;
            bool bLicenseLoaded = m_License.LoadLicense();


            if (!bLicenseLoaded)
            {
                if (LicenseConfiguration.AllowEvaluationPeriod)
                {
                    m_EvaluationLicense = new SampleSelfSignedLicense();
                    m_CurrentLicense = m_EvaluationLicense;
                    m_IsEvaluation = true;
                    bLicenseLoaded = m_EvaluationLicense.LoadLicense();
                    if (!bLicenseLoaded)
                    {
                        // With no stored evaluation, a fresh one is created and loaded. The type
                        // is recorded as Evaluation only after that new evaluation loads.
                        bLicenseLoaded = m_EvaluationLicense.CreateFreshEvaluation();
                        if (bLicenseLoaded)
                        {
                            bLicenseLoaded = m_EvaluationLicense.LoadLicense();
                            if (bLicenseLoaded && LastActiveLicenseType != RVWLicenseType.Evaluation.ToString())
                            {
                                LastActiveLicenseType = RVWLicenseType.Evaluation.ToString();
                            }
                        }
                    }
                }
            }
            else
            {
                //There could be a chance that people may remove the license id... (deactivate manually..)
                if (LastActiveLicenseType != RVWLicenseType.Full.ToString())
                {
                    LastActiveLicenseType = RVWLicenseType.Full.ToString();
                }
            }

            // Evaluation enables every feature. Otherwise features come from the license's custom
            // data, and all of them are disabled if loading failed.
            if (m_IsEvaluation)
            {
                InitializeTrialFeatures(m_Features, m_EvaluationLicense);
            }
            else
            {
                InitializeFeatures(m_Features, m_License, bLicenseLoaded);
            }

            // A failed load sets the status text from the error now. RefreshLicenseStatus below
            // may then set it again from the failed validation.
            if (!bLicenseLoaded)
                UpdateLicenseStatusProperty();

            return RefreshLicenseStatus();
        }


        /// <summary>
        /// Loads the building (volume) license. If it fails with one of two listed errors, it
        /// switches to the other server setting and tries once more. It returns false when any step
        /// fails, and otherwise returns the result of RefreshLicenseStatus.
        /// </summary>
        public bool ReloadVolumeLicense()
        {
            m_License = new SampleReadOnlyLicense();
            m_VolumeLicense = new SampleSelfSignedLicense();
            m_CurrentLicense = m_VolumeLicense;

            bool bResult = true;

            /// Avoid this step, if the volume license is active..
            ///Remove the existing license as we already see that Building licensefile exists....(but if the activeLicenseType is Building, we avoid this step)
            bool isPrivateServer_Prev = IsPrivateServer;
            // When Building is not yet the recorded type, existing activated and evaluation data
            // is cleared first. Each removal runs only if the previous one succeeded, and a failed
            // removal leaves bResult false, which makes the method return false even if
            // initialization succeeds.
            if (LastActiveLicenseType != RVWLicenseType.Building.ToString())
            {
                //Pass false avoids SlnRecord Delete which is use to identify the license files type (Volume or License) since the registry values are not encrypted , so is being stored in Solo directory
                bResult = m_VolumeLicense.RemoveLicense(false);
                if (bResult)
                {
                    bResult = m_License.RemoveLicense();
                }
                //if volume specific license id is not avail..
                if (bResult)
                {
                    m_VolumeLicense.RemoveAliases();
                }
            }

            ///Do not reinitialize license, before checking the installation id and server and its one time activation.
            bool bVolumeLicense = m_VolumeLicense.InitializeVolumeLicense();
            if (!bVolumeLicense)
            {
                // The code logs these two error numbers as an encryption-key failure and treats
                // them as a license made for the other server setting.
                if (m_CurrentLicense.LastError.ErrorNumber == 9006 || m_CurrentLicense.LastError.ErrorNumber == 9004)
                {
                    Debug.Log("*Failed to load volume license - Invalid Encyption key!");

                    if (LastActiveLicenseType == RVWLicenseType.Building.ToString())
                    {
                        Debug.Log("*Building License file from Different server Found!");
                        Debug.Log("*Removing existing license!");

                        bResult = m_VolumeLicense.RemoveLicense(false);
                        if (bResult)
                        {
                            bResult = m_License.RemoveLicense();
                        }
                        if (bResult)
                        {
                            m_VolumeLicense.RemoveAliases();
                        }
                    }

                    //The purpose is to switch between the SOLO server versions (Private-1/Shared) in production, since its one time activation process and license binding process (since the license files are generated in the Building stage itself).
                    #region //Switch Server Version
                    Debug.Log("Switching the SOLO server!");
                    Debug.Log(IsPrivateServer ? "Private" : "Shared");

                    IsPrivateServer_Prev = isPrivateServer_Prev;
                    // Flips the stored server flag from its value at entry. For example, Shared
                    // (false) becomes Private (true). It then retries with new license objects,
                    // and a second failure restores the previous value.
                    IsPrivateServer = !isPrivateServer_Prev;

                    Debug.Log(IsPrivateServer ? "Private" : "Shared");

                    m_VolumeLicense = new SampleSelfSignedLicense();
                    m_License = new SampleReadOnlyLicense();
                    m_CurrentLicense = m_VolumeLicense;

                    ///Do not reinitialize license, before checking the installation id and server and its one time activation.
                    bVolumeLicense = m_VolumeLicense.InitializeVolumeLicense();
                    if (!bVolumeLicense)
                    {
                        IsPrivateServer = IsPrivateServer_Prev;
                    }
                    #endregion
                }
            }

            // Both the volume initialization and any earlier removal must have succeeded before
            // the license file is loaded.
            if (bVolumeLicense && bResult)
            {

                //Force set as not evaluation if activated as VolumeLicense 
                m_IsEvaluation = false;

                bool bLicenseLoaded = m_VolumeLicense.LoadLicense();
                m_CurrentLicense = m_VolumeLicense;
                // The building license is forced to non-evaluation, so RefreshLicenseStatus takes
                // the non-evaluation branch and can return true.
                m_CurrentLicense.IsEvaluation = false; //Force set building license as not evaluation!
                if (!bLicenseLoaded)
                {
                    m_WarningMessage = "Warning: (" + m_VolumeLicense.LastError.ErrorNumber + ") " + m_VolumeLicense.LastError.ErrorString;
                    Debug.Log(m_WarningMessage);
                }
                if (!bLicenseLoaded)
                {
                    //not loading correctly..
                    UpdateLicenseStatusProperty();
                    return false;
                }

                else
                {
                    return RefreshLicenseStatus();
                }

            }
            else
            {
                //Error - Building license initiaization error!
                Debug.Log("Volume/Building License Error");
                UpdateLicenseStatusProperty();
                return false;
            }
        }
        /// <summary>
        /// Updates the status of the UI.
        /// </summary>
        private void UpdateStatus_UI()
        {
            _LicenseInfo.Clear();
            _LicenseInfo.Add(LicenseStatus);
            foreach (Feature feature in AllFeatures.ListFeatures.Values)
            {
                string featureData = feature.DisplayName;
                featureData += "-" + ((feature.Enabled) ? LicenseStatusIcon.Ok : LicenseStatusIcon.Unavailable);
                featureData += "-" + (feature.Enabled ? "Enabled" : "Disabled");
                _FeatureInfo.Add(featureData);
            }

            Debug.Log("-------------------------");
            Debug.Log(LicenseRegistrationInfo);
            Debug.Log(m_License.InstallationID);
            Debug.Log(LicenseStatus);
            Debug.Log("IsEvaluation : " + IsEvaluation.ToString());
            Debug.Log("IsLicenseValid :" + IsLicenseValid.ToString());
            Debug.Log("-------------------------");
            Debug.Log(m_License.InstallationName);
            Debug.Log(m_License.LicenseeName);
            Debug.Log(m_License.LicenseeEmail);
            Debug.Log(m_License.Product);
            Debug.Log(m_License.LicenseCustomData);
            Debug.Log(m_License.LicenseCounter);

            Debug.Log("-------------------------");

            // The locked-levels text depends only on the evaluation flag, not on the feature list.
            string lockedFeatures = m_IsEvaluation ? "Levels(3-5) Locked" : "None";
            Debug.Log(LicenseRegistrationInfo);
            // A license ID of 0 is shown as "N/A".
            _SoftwareProtectionGUI.SetCustomerLicenseGUI(LicenseRegistrationInfo,
                m_CurrentLicense.LicenseID == 0 ? "N/A" : m_CurrentLicense.LicenseID.ToString(),
                m_CurrentLicense.InstallationName,
                LastActiveLicenseType,
                lockedFeatures,
                LicenseStatus,
                m_IsEvaluation,
                m_IsLicenseValid);
        }
        /// <summary>
        /// Gets the license error mesage.
        /// </summary>
        /// <param name="LicenseToCheck">License to check.</param>
        /// <returns></returns>
        /// 
        public string GetLicenseErrorMesage(SampleLicense LicenseToCheck)
        {
            StringBuilder messageContent = new StringBuilder();

            switch (LicenseToCheck.LastError.ErrorNumber)
            {
                case 9200:
                    {
                        messageContent.Append(LicenseToCheck.LastError.ErrorNumber); messageContent.Append(": ");
                        messageContent.Append("License not found - activation is required.");
                        break;
                    }
                case 9202:
                    {
                        messageContent.Append(LicenseToCheck.LastError.ErrorNumber); messageContent.Append(": ");
                        messageContent.Append("License not effective until ");
                        DateTime effectiveStartDate = LicenseToCheck.EffectiveStartDate.ToLocalTime();
                        // The start date keeps its time of day while today is taken at midnight,
                        // and the int cast drops fractions. For example, a start 3.4 days away
                        // gives 3 and the long date, 1.6 gives "tomorrow", and 0.5 gives the start
                        // time "today".
                        int daysTillExpire = (int)effectiveStartDate.Subtract(DateTime.Now.Date).TotalDays;
                        if (daysTillExpire > 1)
                        {
                            messageContent.Append(effectiveStartDate.ToLongDateString());
                            messageContent.Append(" ("); messageContent.Append(daysTillExpire); messageContent.Append(" days).");
                        }
                        else if (daysTillExpire == 1)
                        {
                            messageContent.Append("tomorrow.");
                        }
                        else
                        {
                            messageContent.Append(effectiveStartDate.ToShortTimeString() + " today.");
                        }
                        break;
                    }

                case 9203:
                    {
                        messageContent.Append(LicenseToCheck.LastError.ErrorNumber); messageContent.Append(": ");
                        messageContent.Append("License invalid or expired.");
                        break;
                    }
                case 9102:
                    {
                        // For this error, the text is looked up from the extended error number. If
                        // the lookup gives nothing, the raw extended number is shown instead.
                        string error = LicenseError.GetWebServiceErrorMessage(LicenseToCheck.LastError.ExtendedErrorNumber);
                        if (string.IsNullOrEmpty(error))
                        {
                            messageContent.Append("Activation Error :"); messageContent.Append(": "); messageContent.Append(
                                LicenseToCheck.LastError.ExtendedErrorNumber);
                        }
                        else
                        {
                            messageContent.Append(error);
                        }
                        break;
                    }
                default:
                    {
                        messageContent.Append(LicenseToCheck.LastError.ErrorNumber); messageContent.Append(": ");
                        messageContent.Append(LicenseToCheck.LastError.ToString());
                        break;
                    }
            }

            return (messageContent.ToString());

        }

        /// <summary>
        /// Sets the static LicenseStatus from m_CurrentLicense's last error. For error 9201 it also
        /// shows the repair button, which leads to FixLicense.
        /// </summary>
        public void UpdateLicenseStatusProperty()
        {
            StringBuilder messageContent = new StringBuilder();

            switch (m_CurrentLicense.LastError.ErrorNumber)
            {
                case 9200:
                    {
                        messageContent.Append("Not found-Activation required.");
                        break;
                    }
                case 9202:
                    {
                        messageContent.Append("License not effective until ");
                        DateTime effectiveStartDate = m_CurrentLicense.EffectiveStartDate.ToLocalTime();
                        int daysTillExpire = (int)effectiveStartDate.Subtract(DateTime.Now.Date).TotalDays;
                        if (daysTillExpire > 1)
                        {
                            messageContent.Append(effectiveStartDate.ToLongDateString());
                            messageContent.Append(" ("); messageContent.Append(daysTillExpire); messageContent.Append(" days).");
                        }
                        else if (daysTillExpire == 1)
                        {
                            messageContent.Append("tomorrow.");
                        }
                        else
                        {
                            messageContent.Append(effectiveStartDate.ToShortTimeString() + " today.");
                        }

                        break;
                    }
                case 9203:
                    {
                        //Updated to show expired message 
                        messageContent.Append("Invalid/Expired.");
                        break;
                    }
                case 9102:
                    {
                        // If the lookup returns an empty string, the status text becomes empty.
                        messageContent.Append(LicenseError.GetWebServiceErrorMessage(m_CurrentLicense.LastError.ExtendedErrorNumber));
                        break;
                    }
                case 9201:
                    {
                        messageContent.Append("License could not be loaded. Please install the software again with Admin privileges, or click on the Repair License button below.");
                        _SoftwareProtectionGUI.ShowLicenseFix(true);
                        break;
                    }
                default:
                    {
                        //Default shows the actual error meesage... this could cause enumeration/unclarity or misunderstanding to the customer support center
                        messageContent.Append(m_CurrentLicense.LastError.ErrorNumber); messageContent.Append(": ");

                        messageContent.Append(m_CurrentLicense.LastError.ToString());
                        break;
                    }
            }
            LicenseStatus = messageContent.ToString();
        }

        /// <summary>
        /// Validates m_CurrentLicense, stores the result in the static validity flag and sets the
        /// status text and expiry warning. It returns true only for a valid non-evaluation license
        /// and false for a valid evaluation license.
        /// </summary>
        public bool RefreshLicenseStatus()
        {
            m_IsLicenseValid = m_CurrentLicense.Validate();

            if (!m_IsLicenseValid)
            {
                UpdateLicenseStatusProperty();
                return false;
            }
            else
            {
                if (m_CurrentLicense.IsEvaluation)
                {
                    // Days are rounded to whole numbers. For example, an end date 10 days ahead
                    // gives "Expires in 10 days" and turns the warning on, since 10 is below 14.
                    // One day gives "Expires in 1 day".
                    TimeSpan expires = m_CurrentLicense.EffectiveEndDate.ToLocalTime() - DateTime.Now.Date;
                    double nDays = Math.Round(expires.TotalDays, 0);
                    LicenseStatus = "Expires in " + nDays.ToString() + " day" + (nDays > 1 ? "s" : string.Empty);

                    m_showExpiryWarning = nDays < m_ExpiryWarningThreshold;
                    return false;
                }
                else
                {
                    TimeSpan expires = m_CurrentLicense.EffectiveEndDate.ToLocalTime() - DateTime.Now.Date;
                    double nDays = Math.Round(expires.TotalDays, 0);
                    // The absolute value turns a negative count into a positive one, so an end
                    // date 5 days back gives 5.
                    nDays = Math.Abs(nDays);
                    //Non expiring licenses typically have an expiry date of year 9999...         
                    if (nDays > 400)
                    {
                        LicenseStatus = "Non-Expiring";
                    }
                    else
                    {
                        LicenseStatus = "Expires in " + nDays.ToString() + " day" + (nDays > 1 ? "s" : string.Empty);
                    }

                    m_showExpiryWarning = nDays < m_ExpiryWarningThreshold;
                    return true;
                }
            }
        }

        /// <summary>
        /// Enables every LicenseFeatures value, whatever the license holds. The feature list is
        /// cleared first, so features from an earlier reload do not remain.
        /// </summary>
        public static void InitializeTrialFeatures(Features features, SampleSelfSignedLicense license)
        {
            features.ListFeatures.Clear();

            foreach (Enum val in Enum.GetValues(typeof(LicenseFeatures)))
            {
                features.AddFeature(new Feature(val.ToString(),
                    true,
                    Features.GetDisplayName(val)));
            }
        }
        /// <summary>
        /// Reads feature switches from the license's own custom data, or from the product option's
        /// custom data when the first is missing or cannot be read. If the load failed, every
        /// feature is disabled, whatever the XML says.
        /// </summary>
        public static void InitializeFeatures(Features features, SampleReadOnlyLicense license, bool successful)
        {
            XmlNode vals = null;
            features.ListFeatures.Clear();

            if (!string.IsNullOrEmpty(license.LicenseCustomData))
            {
                vals = GetCustomDataXml(license.LicenseCustomData);
            }

            if (vals == null && !string.IsNullOrEmpty(license.ProductOption.CustomData))
            {
                vals = GetCustomDataXml(license.ProductOption.CustomData);
            }

            foreach (Enum val in Enum.GetValues(typeof(LicenseFeatures)))
            {
                features.AddFeature(new Feature(val.ToString(),
                        (successful) ? Features.GetFeatureEnabled(vals, (LicenseFeatures)val) : false,
                        Features.GetDisplayName(val)));
            }
        }
        /// <summary>
        /// Parses a custom-data fragment and returns the options node, or null when parsing fails
        /// or the node is missing. The wrapper element gives the fragment a single root, so text
        /// with several top-level elements still parses.
        /// </summary>
        private static XmlNode GetCustomDataXml(string customData)
        {
            XmlDocument configSettings = new XmlDocument();
            // With no resolver, external entities and DTDs are not fetched while the XML loads.
            configSettings.XmlResolver = null;
            XmlNode retVal = null;
            StringBuilder xmlContent = new StringBuilder();
            try
            {
                xmlContent.Append("<LicenseCustomData>");
                xmlContent.Append(customData);
                xmlContent.Append("</LicenseCustomData>");
                // Unescaping &amp; first means text such as "&amp;lt;" ends up as "<".
                xmlContent = xmlContent.Replace("&amp;", "&");
                xmlContent = xmlContent.Replace("&lt;", "<");
                xmlContent = xmlContent.Replace("&gt;", ">");
                configSettings.LoadXml(xmlContent.ToString());
                // The "//" path searches the whole document, so the settings element may sit at
                // any depth under the wrapper.
                retVal = configSettings.DocumentElement.SelectSingleNode("//SampleLicenseSettings/SimpleTextEditorOptions");
            }
            catch
            {
                retVal = null;
            }
            return retVal;

        }

        /// <summary>
        /// Removes all stored license data. In registry mode it deletes the Protection key. In file
        /// mode it deletes the license file and the aliases. It returns true or passes the
        /// exception on, and it ignores DeleteRegistryLicenseDataALL's return value.
        /// </summary>
        public bool ClearLicenseALLData()
        {

            try
            {
                if (LicenseConfiguration.IsRegistry)
                {
                    DeleteRegistryLicenseDataALL();
                }
                else
                {
                    File.Delete(LicenseConfiguration.LicenseFilePath);
                    SampleSelfSignedLicense m_volumeLicense = new SampleSelfSignedLicense();
                    m_volumeLicense.DeleteAliases();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Opens the key under the configured root and creates it with read-write access if it is
        /// missing. It returns true or passes the exception on, and never returns false.
        /// </summary>
        public bool CheckAndCreateRegKey(string path)
        {
            try
            {
                RegistryKey registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey(path);
                if (registryKey == null)
                {
                    registryKey = LicenseConfiguration.CurrentRegistryKey.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        ///Please make sure what you are doing while using this function (USE as a last resort! or else u will make the entire
        ///software not to work. or you may be cursed!)
        /// <summary>
        /// Deletes the license data.
        /// </summary>
        /// <returns></returns>
        public bool DeleteRegistryLicenseDataALL()
        {
            try
            {
                RegistryKey registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW", true);

                if (registryKey != null)
                {
                    registryKey.DeleteSubKey("Protection");
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return false;
        }

        /// <summary>
        /// Deletes one named subkey under Protection when that key exists, and does nothing when
        /// Protection is absent.
        /// </summary>
        public bool DeleteRegistryLicenseDataSpecific(string key)
        {
            try
            {
                RegistryKey registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection", true);

                if (registryKey != null)
                {
                    registryKey.DeleteSubKey(key);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return false;
        }

        /// <summary>
        /// Registry-backed name of the last license type that loaded, as an RVWLicenseType name.
        /// Reading a missing key or value writes "NA" and returns it. The first lookup opens the
        /// key read-only, so writing the default means opening it again with write access.
        /// </summary>
        public string LastActiveLicenseType
        {
            get
            {
                try
                {
                    RegistryKey registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection");

                    if (registryKey == null)
                    {
                        registryKey = LicenseConfiguration.CurrentRegistryKey.CreateSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection");
                        registryKey.SetValue("LastActiveLicenseType", RVWLicenseType.NA.ToString());

                    }
                    else
                    {
                        if (registryKey.GetValue("LastActiveLicenseType") != null)
                        {
                            return (string)registryKey.GetValue("LastActiveLicenseType");
                        }
                        else
                        {
                            registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection", true);
                            registryKey.SetValue("LastActiveLicenseType", RVWLicenseType.NA.ToString());
                        }
                    }


                    return (string)registryKey.GetValue("LastActiveLicenseType");
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            set
            {
                try
                {
                    RegistryKey registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection", true);

                    if (registryKey == null)
                    {
                        registryKey = LicenseConfiguration.CurrentRegistryKey.CreateSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection");
                    }
                    registryKey.SetValue("LastActiveLicenseType", value);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Registry-backed server flag. SetValue stores the bool as the text "True" or "False",
        /// which is why the getter casts to string and uses Boolean.Parse. A missing key or value
        /// is first written as false.
        /// </summary>
        public static bool IsPrivateServer
        {
            get
            {
                try
                {
                    RegistryKey registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection");

                    if (registryKey == null)
                    {
                        registryKey = LicenseConfiguration.CurrentRegistryKey.CreateSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection");
                        registryKey.SetValue("IsPrivateServer", false);
                    }
                    else
                    {
                        if (registryKey.GetValue("IsPrivateServer") != null)
                        {
                            return Boolean.Parse((string)registryKey.GetValue("IsPrivateServer"));
                        }
                        else
                        {
                            registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection", true);
                            registryKey.SetValue("IsPrivateServer", false);
                        }
                    }

                    return (Boolean.Parse((string)registryKey.GetValue("IsPrivateServer")));
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            set
            {

                RegistryKey registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection", true);

                if (registryKey == null)
                {
                    registryKey = LicenseConfiguration.CurrentRegistryKey.CreateSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection");
                }
                registryKey.SetValue("IsPrivateServer", value);

            }
        }

        /// <summary>
        /// Same storage pattern as IsPrivateServer, under its own value name. It keeps the flag
        /// from before the last switch so a failed activation or volume retry can restore it.
        /// </summary>
        public static bool IsPrivateServer_Prev
        {
            get
            {
                try
                {
                    RegistryKey registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection");

                    if (registryKey == null)
                    {
                        registryKey = LicenseConfiguration.CurrentRegistryKey.CreateSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection");
                        registryKey.SetValue("IsPrivateServer_Prev", false);
                    }
                    else
                    {
                        if (registryKey.GetValue("IsPrivateServer_Prev") != null)
                        {
                            return Boolean.Parse((string)registryKey.GetValue("IsPrivateServer_Prev"));
                        }
                        else
                        {
                            registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection", true);
                            registryKey.SetValue("IsPrivateServer_Prev", false);
                        }
                    }

                    return (Boolean.Parse((string)registryKey.GetValue("IsPrivateServer_Prev")));
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            set
            {

                RegistryKey registryKey = LicenseConfiguration.CurrentRegistryKey.OpenSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection", true);

                if (registryKey == null)
                {
                    registryKey = LicenseConfiguration.CurrentRegistryKey.CreateSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection");
                }
                registryKey.SetValue("IsPrivateServer_Prev", value);
            }
        }



        /// <summary>
        /// Repair path: hides the manager, runs ProtectionUtility.exe from the application
        /// directory in a hidden window, and reruns the startup check. WaitForExit blocks the Unity
        /// main thread until the utility closes, so the game does not update meanwhile.
        /// </summary>
        public void FixLicense()
        {

            _SoftwareProtectionGUI.HideLicenseManager();
            System.Diagnostics.Process launchInfo = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            startInfo.FileName = Path.Combine(LicenseConfiguration.ApplicationDirectory, "ProtectionUtility.exe");
            Debug.Log(startInfo.FileName);
            launchInfo.StartInfo = startInfo;
            launchInfo.Start();
            launchInfo.WaitForExit();

            StartCoroutine(CheckAndAlertLicenceInfo());

        }
    }
}
