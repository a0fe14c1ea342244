/*
 * Draws an 800x600 licence screen with Unity's immediate-mode OnGUI and passes the user's actions
 * to the SoftwareProtection component on the same GameObject. Awake loads named styles from
 * licenseSkin and picks the platform banner. StartLoad then either jumps straight to scene 1 or
 * sets loaded, which switches OnGUI from a "retrieving" message to the full screen. The public
 * Set, Clear, EnableButton, ShowLicenseFix and Toggle methods fill the fields that OnGUI reads
 * each pass, and the Get*Input methods hand the typed values back. Clicks become calls to
 * ActivateOnline, DeActivate or FixLicense, and two coroutines handle the repair delay and the
 * blinking warning before continuing.
 */
using System.Collections;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using util36;
using UnityEngine;
using com.softwarekey.Client.RVW;

public class SoftwareProtectionLegacyGUI : MonoBehaviour
{

	[Header("UI")]
	public GUISkin licenseSkin;

	/// <summary>
	/// Filled by name from licenseSkin in Awake. messageText is shared by the activate and
	/// deactivate messages, so setting the colour for one also recolours the other.
	/// </summary>
	GUIStyle whiteText;
	GUIStyle whiteText2;
	GUIStyle licenseInfoText;
	GUIStyle inputCharacterText;
	GUIStyle inputPasswordText;
	GUIStyle messageText;
	GUIStyle statusText;
	GUIStyle backgroundStyle;
	GUIStyle whiteDevider;
	GUIStyle inputBoxStyle;
	GUIStyle smallButtonStyle;
	GUIStyle bigButtonStyle;
	GUIStyle bannerStyle;

    /// <summary>
    /// Entry i of platformBanners is shown when the current platform type sits at index i of
    /// platFormBannerOrder, so the two arrays must line up.
    /// </summary>
    [Tooltip("Math the order of the platformBannerOder Array... 800x200 is MAX SIZE")]
    public Texture2D[] platformBanners;

    [Tooltip("Math the order of the platformBanner Array")]
    public TPlatformType[] platFormBannerOrder;
    /// <summary>
    /// When true, Awake always uses platformBanners[0] and never consults platFormBannerOrder.
    /// </summary>
    public bool singleBanner = false;

	/// <summary>
	/// Licence details shown on the left. Awake sets them to empty strings first, because OnGUI
	/// reads their Length.
	/// </summary>
	string fullName;
	string licenseID;
	string installationName;
	string type;
	string restrictions;
	string licenseStatus;
	string continueButtonText;

	/// <summary>
	/// Values returned by the Get*Input methods, taken from the text fields on each OnGUI pass.
	/// </summary>
	string inputLicenseID = string.Empty;
	string inputPassword = string.Empty;
	string inputInstallationName = string.Empty;
	bool IsLicenseValid;

	string statusUpdateString;
	string deactivateMessage;
	string activateMessage;

	/// <summary>
	/// Screen state set through the public Enable, Toggle and ShowLicenseFix methods and read by
	/// OnGUI and Update.
	/// </summary>
	bool ActivateButton = false;
	bool DeActivateButton = false;
	bool ManageLicenses = false;
	bool FixLicense = false;
	bool deactivateRequest = false;
	bool isDeactivating = false;
	bool isActivating = false;
	string licenseMessageUpdate;
	bool _ShowLicenseFixButton = false;
	bool warningIsBlinking = false;
	bool startFix = false;
	bool once = false;
	bool isFixing = false;


	/// <summary>
	/// Nested GUILayout areas measure from their parent's corner. The left side is 396 wide, the
	/// divider starts at 397 and is 5 wide, and the right side starts at 403, together filling the
	/// 800-wide background.
	/// </summary>
	Rect backgroundArea = new Rect(0, 0, 800, 600);

	Rect leftSideArea = new Rect(0, 0, 396, 600);

	Rect infoArea = new Rect(184, 64, 172, 164);

	Rect deactivationButtonArea = new Rect(34, 238, 325, 400);


	Rect whiteDeviderArea = new Rect(397, 0, 5, 408);

	Rect rightSideArea = new Rect(403, 0, 396, 600);

	Rect inputArea = new Rect(172, 148, 172, 80);

	Rect activationButtonArea = new Rect(30, 238, 314, 200);

	Rect messageLoadingArea = new Rect(0, 310, 800, 100);

	Rect bannerArea = new Rect(0, 0, 800, 600);

	/// <summary>
	/// Text fed back into the three text fields on the next pass. It is kept apart from the input
	/// fields so newlines can be stripped before they are shown again.
	/// </summary>
	string temp1 = string.Empty;
	string temp2 = string.Empty;
	string temp3 = string.Empty;

    private void Awake()
    {
        ClearLicenseInfoGUI();
        try
        {
            // Later calls to ActivateOnline, DeActivate and FixLicense depend on this sibling
            // component.
            _SP = this.GetComponent<SoftwareProtection>();

            this.backgroundStyle = licenseSkin.GetStyle("Background");
            this.whiteDevider = licenseSkin.GetStyle("WhiteDevider");
            this.whiteText = licenseSkin.GetStyle("WhiteText");
            this.whiteText2 = licenseSkin.GetStyle("WhiteText2");
            this.licenseInfoText = licenseSkin.GetStyle("LicenseInfoText");
            this.inputCharacterText = licenseSkin.GetStyle("InputCharacterText");
            this.inputPasswordText = licenseSkin.GetStyle("InputPasswordText");
            this.messageText = licenseSkin.GetStyle("MessageText");
            this.statusText = licenseSkin.GetStyle("StatusText");
            this.smallButtonStyle = licenseSkin.GetStyle("smallButtonStyle");
            this.bigButtonStyle = licenseSkin.GetStyle("bigButtonStyle");
            this.bannerStyle = licenseSkin.GetStyle("Banner");
            this.box = licenseSkin.GetStyle("Box");

        }
        catch (UnityException ue)
        {
            Debug.Log(ue.Message);
        }

        // Index 0 is used unless a per-platform banner is requested.
        int platformTypeOrder = 0;
        if (!singleBanner)
            platformTypeOrder = platFormBannerOrder.IndexOf(BinderData.PlatformType);

        // Fixing the style size to the texture makes the banner label exactly as large as the
        // image. The tooltip above limits the image to 800x200.
        bannerStyle.normal.background = platformBanners[platformTypeOrder];
        bannerStyle.fixedWidth = platformBanners[platformTypeOrder].width;
        bannerStyle.fixedHeight = platformBanners[platformTypeOrder].height;
    }

    SoftwareProtection _SP;

    /// <summary>
    /// Static, so it survives scene loads. The first StartLoad with a valid licence and no expiry
    /// warning skips this screen once, and any later StartLoad shows the screen.
    /// </summary>
    static bool intializedStart = false;

    /// <summary>
    /// Called once licence data is ready. On the skip path scene 1 loads at once and loaded stays
    /// false, so only the retrieving message would have been drawn here.
    /// </summary>
    public void StartLoad()
    {
        if (SoftwareProtection.IsLicenseValid && !SoftwareProtection.ShowExpiryWarning && !intializedStart)
        {
            intializedStart = true;
            Application.LoadLevel(1);
            return;
        }
        loaded = true;
    }

    bool loaded;

    GUIStyle box;
    bool pressed = false;
    private void OnGUI()
    {
        // Until StartLoad sets loaded, only the "RETRIEVING LICENSE INFORMATION..." panel in the
        // else branch is drawn.
        if (loaded)
        {
            GUI.skin = licenseSkin;

            GUILayout.BeginArea(backgroundArea, GUIContent.none, backgroundStyle);

                GUILayout.BeginArea(bannerArea);
                GUILayout.FlexibleSpace();
                    GUILayout.BeginHorizontal();
                    GUILayout.FlexibleSpace();

                    GUILayout.Label(GUIContent.none, bannerStyle);  //Max Size of 800x200 for the banner style
                     
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();
                GUILayout.EndArea();


                GUILayout.BeginArea(leftSideArea);
                // LEFT SIDE INFO
                GUILayout.BeginArea(infoArea);
                GUILayout.BeginVertical();
                // Anything over 20 characters is cut to 17 plus "...". For example, a 25-character
                // name shows as 20 characters, and the full value goes into the tooltip.
                string tempFullName = fullName;
                if (fullName.Length > 20)
                {
                    tempFullName = fullName.Substring(0, 17) + "...";
                }

                // Newlines are removed only from the shown text. The tooltip keeps the raw name.
                GUILayout.Label(new GUIContent(tempFullName.Replace("\n", " "), "Registered To: " + fullName), licenseInfoText);

                GUILayout.Label(new GUIContent(licenseID, "Licesne ID: " + licenseID), licenseInfoText);

                string tempInstallName = installationName;
                if (installationName.Length > 20)
                {
                    tempInstallName = installationName.Substring(0, 17) + "...";
                }
                GUILayout.Label(new GUIContent(tempInstallName, "Installation Name: " + installationName), licenseInfoText);

                GUILayout.Label(new GUIContent(type, "Type: " + type), licenseInfoText);

                GUILayout.Label(new GUIContent(restrictions, "Restrictions: " + restrictions), licenseInfoText);

                string tempStatus = licenseStatus;
                if (licenseStatus.Length > 20)
                {
                    tempStatus = licenseStatus.Substring(0, 17) + "...";
                }
                GUILayout.Label(new GUIContent(tempStatus, "License Status: " + licenseStatus), licenseInfoText);

                GUILayout.EndVertical();
                GUILayout.EndArea();

                // DEACTIVATION AREA
                GUILayout.BeginArea(deactivationButtonArea);
                GUILayout.BeginVertical();
                if (DeActivateButton)
                {
                    // The toggle returns its new state each pass, so once pressed it stays on
                    // until YES or NO clears deactivateRequest.
                    deactivateRequest = GUILayout.Toggle(deactivateRequest, "DEACTIVATE", bigButtonStyle);
                }
                // CLICKED DEACTIVATE BUTTON
                if (deactivateRequest && !isDeactivating)
                {
                    GUILayout.Label("Are you sure you want to deactivate?", whiteText);
                    GUILayout.BeginHorizontal();
                    if (GUILayout.Button("YES", smallButtonStyle))
                    {
                        // deactivateRequest is cleared right after the call, so the next pass
                        // shows the wait text once isDeactivating has been switched on through
                        // ToggleLoading_Deactivate.
                        _SP.DeActivate();
                        deactivateRequest = false;
                    }
                    GUILayout.Space(5);
                    if (GUILayout.Button("NO", smallButtonStyle))
                    {
                        deactivateRequest = false;
                    }
                    GUILayout.EndHorizontal();
                }

                // DEACTIVATE IS ACTIVE
                if (!deactivateRequest && isDeactivating)
                {
                    GUILayout.Label("Please wait...", whiteText);
                }

                // CLEAR OUT MESSAGES
                if (!deactivateRequest && !isDeactivating)
                {
                    GUILayout.Label(deactivateMessage, messageText);
                }

                GUILayout.Space(20);
                // GUI.tooltip holds the tooltip of whichever label the pointer is over, so
                // hovering a truncated value shows its full text here.
                GUILayout.Label(GUI.tooltip, whiteText);
                GUILayout.EndVertical();
                GUILayout.EndArea();

                GUILayout.EndArea();
                // END LEFT SIDE INFO

                // WHITE DEVIDER
            GUILayout.BeginArea(whiteDeviderArea, whiteDevider);
            GUILayout.EndArea();
                // END DEVIDER

                //RIGHT SIDE INFO
            GUILayout.BeginArea(rightSideArea);
                GUILayout.BeginArea(inputArea);
                GUILayout.BeginVertical();
                // The field allows at most 20 characters. Its result may end with a newline, so
                // only the stripped copy in temp1 is fed back on the next pass.
                this.inputLicenseID = GUILayout.TextField(temp1, 20, inputCharacterText);
                // blocks the newline as last charecter entered
                temp1 = inputLicenseID.Replace("\n", System.String.Empty);
                // The password is masked and stripped of newlines the same way as the licence ID.
                this.inputPassword = GUILayout.PasswordField(temp2, '☺', inputPasswordText);
                temp2 = inputPassword.Replace("\n", System.String.Empty);
                GUILayout.Space(2.7f);
                this.inputInstallationName = GUILayout.TextField(temp3, 20, inputCharacterText);
                temp3 = inputInstallationName.Replace("\n", System.String.Empty);
                GUILayout.EndVertical();
                GUILayout.EndArea();

                // ACTIVATION AREA
                GUILayout.BeginArea(activationButtonArea);
                GUILayout.BeginVertical();
                // ShowLicenseFix(true) swaps the whole activation area for the repair controls.
                if (FixLicense)
                {

                    GUILayout.Label(statusUpdateString, statusText);
                    GUILayout.Space(5);
                    GUILayout.BeginHorizontal();
                        // After the first click isFixing keeps the toggle on, so it returns true
                        // on every later pass and startFix stays set.
                        if (GUILayout.Toggle(isFixing, "REPAIR LICENSE", bigButtonStyle))
                        {
                            isFixing = true;
                            startFix = true;
                        }
                    GUILayout.Space(5);
                    GUILayout.Label("Admin Privileges Required", statusText, GUILayout.MinHeight(35));
                    GUILayout.EndHorizontal();
                    if (startFix)
                    {
                        GUILayout.Space(5);
                        GUILayout.Label("Please wait...", whiteText2);
                        GUILayout.Label("It is normal for the application to momentarily stop responding.", whiteText2);
                        // once makes sure PauseToFix starts a single time, even though this block
                        // runs on every OnGUI pass while startFix is set.
                        if (!once)
                        {
                            once = true;
                            StartCoroutine("PauseToFix");
                        }
                    }
                }
                // SHOW ACTIVATE BUTTON
                else
                {
                    // The button greys out while an activation is in progress, and GUI.enabled is
                    // set back to true right after it so later controls stay usable.
                    GUI.enabled = isActivating ? false : true;
                    // SHOW THE CLICK BUTTON
                    if (ActivateButton)
                    {
                        if (GUILayout.Button("ACTIVATE", bigButtonStyle))
                        {
                            Activate();
                        }
                    }
                    GUI.enabled = true;

                    // IS ACTIVATING RIGHT NOW
                    if (isActivating)
                    {
                        GUILayout.Label("Please Wait...", whiteText);
                    }
                    // CLEAR OUT THE MESSAGES ONLY WHEN NOT ACTIVATING RIGHT NOW
                    if (!isActivating)
                    {
                        GUILayout.Label(activateMessage, messageText);
                    }
                    GUILayout.FlexibleSpace();

                    // VERIFY IF THE LICENSE IS VALID
                    if (!warningIsBlinking)
                    {
                        if (!IsLicenseValid)
                            licenseMessageUpdate = "No License Activated!";
                        else if (SoftwareProtection.ShowExpiryWarning)
                            licenseMessageUpdate = "WARNING! " + licenseStatus;
                        else
                            licenseMessageUpdate = string.Empty;
                    }

                    GUILayout.BeginHorizontal();
                        GUILayout.FlexibleSpace();
                        if (GUILayout.Button("LEARN MORE", bigButtonStyle))
                        {
                            Application.OpenURL("www.product.example");
                        }

                        GUILayout.Space(10);

                        // DONT ALLOW USER TO CONTINUE IF LICENSE IS INVALID
                        if (warningIsBlinking || FixLicense)
                            GUI.enabled = false;

                        // CONTINUE is greyed out while a blink is running. With a valid licence
                        // and an expiry warning, it blinks the warning first and LicenseBlink then
                        // loads scene 1. With a valid licence and no warning, it loads at once and
                        // sets intializedStart. With an invalid licence, it only blinks.
                        if (GUILayout.Button("CONTINUE", bigButtonStyle))
                        {
                            if (SoftwareProtection.ShowExpiryWarning && IsLicenseValid)
                                StartCoroutine(LicenseBlink());
                            else if (IsLicenseValid)
                            {
                                intializedStart = true;
                                Application.LoadLevel(1);
                            }
                            else
                            {
                                StartCoroutine(LicenseBlink());
                            }
                        }

                        GUI.enabled = true;

                        GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();

                    GUILayout.BeginHorizontal();
                        GUILayout.FlexibleSpace();

                        GUILayout.Label(licenseMessageUpdate, statusText);

                        GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();

                }
                GUILayout.EndVertical();
                GUILayout.EndArea();
                // END ACTIVATION AREA

            GUILayout.EndArea();
                // END RIGHT SIDE INFO

        GUILayout.EndArea();
            // END BACKGROUND AREA
        } // end if loaded
        else
        {
            // Placeholder shown until StartLoad sets loaded.
            GUILayout.BeginArea(backgroundArea, GUIContent.none, backgroundStyle);

            GUILayout.BeginArea(messageLoadingArea);
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.Label("RETRIEVING LICENSE INFORMATION...", whiteText2);
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.EndArea();


            GUILayout.EndArea();
        }
    }

    void Activate()
    {
        _SP.ActivateOnline();
    }

    /// <summary>
    /// The 0.3 s wait lets OnGUI draw the pressed toggle and the wait text before FixLicense runs,
    /// since the screen warns the application may briefly stop responding.
    /// </summary>
    IEnumerator PauseToFix()
    {
        // Have to wait for the click of the bool to be registered
        yield return new WaitForSeconds(.3f);
        _SP.FixLicense();
    }

    /// <summary>
    /// Three cycles of 0.25 s blank and 0.25 s shown take 1.5 s. warningIsBlinking stops OnGUI from
    /// overwriting the message and keeps CONTINUE disabled during that time.
    /// </summary>
    IEnumerator LicenseBlink()
    {
        warningIsBlinking = true;
        string temp = licenseMessageUpdate;
        for (int x = 0; x < 3; x++)
        {
            licenseMessageUpdate = string.Empty;
            yield return new WaitForSeconds(.25f);

            licenseMessageUpdate = temp;
            yield return new WaitForSeconds(.25f);
        }
        // Restores the saved text in case the loop left it blank.
        licenseMessageUpdate = temp;

        // This checks the static SoftwareProtection flag, not this component's IsLicenseValid
        // field. If it is false, the screen stays and the flag is cleared so CONTINUE works again.
        if (SoftwareProtection.IsLicenseValid)
        {
            Application.LoadLevel(1);
            yield return null;
        }

        warningIsBlinking = false;
    }

    void Update()
    {
        // Enter activates once. pressed blocks repeats until ToggleLoadingCircle turns
        // isActivating off and resets it.
        if (ActivateButton && !pressed)
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                pressed = true;
                Activate();
            }
        }
    }

	public string GetLicenseIDInput()
	{
		return this.inputLicenseID;
	}

	public string GetPasswordInput()
	{
		return this.inputPassword;
	}

	public string GetInstallationNameInput()
	{
		return this.inputInstallationName;
	}

	public void SetCustomerLicenseGUI(string fullName, string licenseID, string installationName, string type, string restrictions, string licenseStatus, bool evalMode, bool IsLicenseValid)
	{
		this.fullName = fullName;
		this.licenseID = licenseID;
		this.installationName = installationName;
		this.type = type;
		this.restrictions = restrictions;
		this.licenseStatus = licenseStatus;
		// The repair view shows statusUpdateString, so it starts out as the licence status until
		// SetStatusUpdateMessage replaces it.
		this.statusUpdateString = licenseStatus;
		this.continueButtonText = evalMode? "CONTINUE EVALUATION" : "CONTINUE";
		this.IsLicenseValid = IsLicenseValid;
	}

	public void SetStatusUpdateMessage(string message, bool isError = false)
	{
		statusUpdateString = message;
	}

	public void ClearLicenseInfoGUI()
	{
		this.fullName = string.Empty;
		this.licenseID = string.Empty;
		this.installationName = string.Empty;
		this.type = string.Empty;
		this.restrictions = string.Empty;
		this.licenseStatus = string.Empty;
	}

	public void ClearActivationGUI()
	{
		// The temp copies are cleared as well because they, not the input fields, are what the
		// text fields show on the next pass.
		temp1 = inputLicenseID = string.Empty;
		temp2 = inputPassword = string.Empty;
		temp3 = inputInstallationName = string.Empty;
		activateMessage = string.Empty;
	}

	public void ClearLicenseALLGUI(bool clearMessages)
	{
		if(clearMessages)
		{
			deactivateMessage = string.Empty;
			activateMessage = string.Empty;
		}
		ClearLicenseInfoGUI();
		ClearActivationGUI();
	}

	public void SetDeactivateMessage(string message, bool isError)
	{
		deactivateMessage = message;
		// Red for errors and green otherwise.
		messageText.normal.textColor = isError? Color.red : Color.green;
	}

	public void ClearDeactivateMessage()
	{
		deactivateMessage = string.Empty;
	}

	public void SetActivateMessage(string message, bool isError)
	{
		activateMessage = message;
		messageText.normal.textColor = isError? Color.red : Color.green;
	}

	public void ClearActivateMessage() 
	{
		activateMessage = string.Empty;
	}

	public GameObject licenseWindow;
	public GameObject deactivateConfirmPannel;
	public GameObject loadingCircle_Deactivate;

	/// <summary>
	/// Toggles the license manager on and off
	/// </summary>
	public void OnClickLicenseManager()
	{
		licenseWindow.SetActive(!licenseWindow.activeSelf);
		// Keeps windowIsActive matched to the window's new active state after the toggle.
		windowIsActive = licenseWindow.activeSelf? true : false;
	}

    public bool windowIsActive = false;

    /// <summary>
    /// Show the license manager window
    /// </summary>
    public void ShowLicenseManager()
    {
        windowIsActive = true;
    }

	public void ShowLicenseFix(bool show)
	{
		// show selects between the repair view (FixLicense) and the normal view (ManageLicenses).
		// The two flags are always set to opposite values.
		_ShowLicenseFixButton = true;
		ManageLicenses = !show;
		FixLicense = show;
		Debug.Log("SHOW FIX " + FixLicense);
	}

    /// <summary>
    /// Hide the license manager window
    /// </summary>
    public void HideLicenseManager()
    {
        windowIsActive = false;
    }

	/// <summary>
	/// Closes the License window
	/// </summary>
	public void OnClickClose()
	{
		windowIsActive = false;
	}

	/// <summary>
	/// Click moves to an web page with more information about the product.
	/// </summary>
	public void OnClickLearnMore()
	{
		Application.OpenURL("www.product.example");
	}

	/// <summary>
	/// Shows the deactivation confirm panel.
	/// </summary>
	public void OnClickDeactivate()
	{
		if(!deactivateConfirmPannel.activeSelf)
		{
			deactivateConfirmPannel.SetActive(true);
		}

	}

    public void OnClickCancel()
    {
        Debug.Log("ON CLICK CANCEL WHICH SHOULD NOT SHOW DEACTIVATION");
    }

	public void EnableButton_Deactivate(bool Enable)
	{
		DeActivateButton = Enable;
		Debug.Log("Deactivate Button  " + DeActivateButton);
	}

	public void EnableButton_Activate(bool Enable)
	{
		ActivateButton = Enable;

		Debug.Log("ACTIVATE BUTTON ENABLED " + ActivateButton);
	}

	public void ToggleLoadingCircle()
	{
		Debug.Log("ToggleLoadingCircle");
		// Each call flips the flag, so calls must come in start/finish pairs. The finishing call
		// also clears pressed so Enter can trigger a new activation.
		isActivating = !isActivating;
		if(!isActivating)
		{
			if(pressed)
			{
				pressed = false;
			}
		}
	}

	public void ToggleLoading_Deactivate()
	{
		// Flips the flag, so calls must come in pairs. While it is on and no request is pending,
		// the left side shows "Please wait...".
		isDeactivating = !isDeactivating;
	}

}
