/*
 * Drives the licence screen through a simulated engine and checks what each licence state leads
 * to: a stored full licence, a building licence, an evaluation, a missing or unreadable licence,
 * and activation and deactivation against servers that refuse. Each test first sets up what it
 * needs (StoreLicence, the building licence file, the recorded last licence type) and only then
 * opens the screen with LicenceScreen. Later changes are seen only after ReloadLicense on the same
 * component. Results are read from the static SoftwareProtection properties, from the text the
 * screen shows, and from the level the engine was asked to load.
 */
using System;
using System.IO;
using System.Linq;
using com.softwarekey.Client.Licensing;
using com.softwarekey.Client.RVW;
using Microsoft.Win32;
using UnityEngine;
using Xunit;

public class LicenceTests : Scene
{
    /// <summary>
    /// Reads the private m_License field by reflection, so tests can check the licence ID and last
    /// error; the cast throws if the field holds another licence type.
    /// </summary>
    static SampleReadOnlyLicense FullLicence(SoftwareProtection sp)
    {
        return (SampleReadOnlyLicense)Get(sp, "m_License");
    }

    [Fact]
    public void StartWithValidLicenceGoesOnToLevelOne()
    {
        // A start one day back and an end five years ahead give a licence that is already
        // effective, and the escaped settings block in the custom data turns on only the Ruins
        // feature, which is what the feature assertion below expects.
        StoreLicence("License", DateTime.Now.AddDays(-1), DateTime.Now.AddYears(5),
            customData: "&lt;SampleLicenseSettings&gt;&lt;SimpleTextEditorOptions&gt;&lt;Ruins&gt;true&lt;/Ruins&gt;&lt;/SimpleTextEditorOptions&gt;&lt;/SampleLicenseSettings&gt;");
        SoftwareProtection sp = LicenceScreen();
        Assert.Equal("Non-Expiring", SoftwareProtection.LicenseStatus);
        Assert.True(SoftwareProtection.IsLicenseValid);
        Assert.Equal(new[] { "Ruins" }, sp.AllFeatures.ListFeatures.Values.Where(f => f.Enabled).Select(f => f.Name));
        // A valid licence needs no click: the engine is asked for level "1" as soon as the screen
        // starts.
        Assert.Equal("1", Engine.LevelRequested);
    }

    [Fact]
    public void StartWithoutLicenceKeepsTheScreen()
    {
        // With nothing stored, the screen stays up and offers only activation, and the deactivate
        // toggle is hidden.
        LicenceScreen();
        Assert.Null(Engine.LevelRequested);
        Assert.Equal("Not found-Activation required.", SoftwareProtection.LicenseStatus);
        Assert.True(Shows("Button: ACTIVATE"));
        Assert.False(Shows("Toggle: DEACTIVATE"));
        Assert.True(Shows("Label: No License Activated!"));
        Assert.True(Shows("Label: Unregistered"));
    }

    [Fact]
    public void StartWithExpiryWarningKeepsTheScreen()
    {
        // Ending at one hour past midnight five days ahead makes the remaining whole days come to
        // 5 at any time of day, which pins the status text; an expiry this close also sets the
        // warning flag and keeps the player on the screen.
        StoreLicence("License", DateTime.Now.AddDays(-1), DateTime.Now.Date.AddDays(5).AddHours(1));
        LicenceScreen();
        Assert.Equal("Expires in 5 days", SoftwareProtection.LicenseStatus);
        Assert.True(SoftwareProtection.ShowExpiryWarning);
        Assert.Null(Engine.LevelRequested);
        Assert.True(Shows("Label: WARNING! Expires in 5 days"));
    }

    [Fact]
    public void ActivationChecksItsInputThenTheServerRefuses()
    {
        LicenceScreen();
        // Input is checked in order: an empty ID first, then an ID with non-digit characters, then
        // a missing password.
        Click("ACTIVATE");
        Assert.True(Shows("Label: Please enter a License ID."));

        // Field 0 takes the licence ID and field 1 takes the password, as the messages after each
        // typing show.
        Engine.Type(0, "12a");
        Click("ACTIVATE");
        Assert.True(Shows("Label: The License ID may only contain numbers."));

        Engine.Type(0, "1234");
        Click("ACTIVATE");
        Assert.True(Shows("Label: Enter your password."));

        Engine.Type(1, "secret");
        Engine.Step();
        // Return in the password field submits the form, and the five steps that follow let the
        // refusal reach the screen before the label is checked.
        Engine.Press(KeyCode.Return);
        Engine.Step(5);
        Assert.True(Shows("Label: Activation Failed.The licence server refused the request."));
        Assert.False(SoftwareProtection.IsPrivateServer);
        // After the refusal the typed ID is kept on the full licence as the number 1234, and the
        // shared server is still selected.
        Assert.Equal(1234, FullLicence(UnityEngine.Object.FindObjectOfType<SoftwareProtection>()).LicenseID);
    }

    [Fact]
    public void HighLicenceIdGoesToThePrivateServerAndTheFlagIsRestored()
    {
        SoftwareProtection sp = LicenceScreen();
        // The ID 80000001 sends the activation to the private server, as the private error text
        // shows; afterwards the private-server flag is back to false and the screen shows the same
        // failure text as for the shared server.
        Engine.Type(0, "80000001");
        Engine.Type(1, "secret");
        Click("ACTIVATE", 6);
        Assert.Equal("The private licence server refused the activation.", FullLicence(sp).LastError.ErrorString);
        Assert.False(SoftwareProtection.IsPrivateServer);
        Assert.True(Shows("Label: Activation Failed.The licence server refused the request."));
    }

    [Fact]
    public void DeactivationAsksFirstAndReportsTheRefusal()
    {
        StoreLicence("License", DateTime.Now.AddDays(-1), DateTime.Now.Date.AddDays(5).AddHours(1));
        LicenceScreen();
        // Deactivation is offered only with a stored licence: the question appears first, and NO
        // closes it without sending anything.
        Click("DEACTIVATE");
        Assert.True(Shows("Label: Are you sure you want to deactivate?"), ScreenText());
        Click("NO");
        Assert.False(Shows("Label: Are you sure you want to deactivate?"));

        // Text in field 0 stays shown while the question is open and is cleared once YES is
        // pressed; a refused deactivation keeps the licence valid and reports code 9102 in the
        // label.
        Engine.Type(0, "777");
        Click("DEACTIVATE");
        Assert.True(Shows("TextField: 777"));
        Click("YES", 6);
        Assert.False(Shows("TextField: 777"));
        Assert.True(Shows("Label: The license was not deactivated.  Error: (9102)The shared licence server refused the deactivation."), ScreenText());
        Assert.True(SoftwareProtection.IsLicenseValid);
    }

    [Fact]
    public void NewBuildingLicenceFileNeedsTheServer()
    {
        StoreLicence("License", DateTime.Now.AddDays(-1), DateTime.Now.AddYears(5));
        // A building licence file next to a valid full licence sends the building licence to the
        // server, deletes the stored full licence, and the refusal leaves no valid licence.
        File.WriteAllText(LicenseConfiguration.VolumeLicenseFilePath, "LicenseID=5555\n");
        LicenceScreen();
        Assert.Equal("The licence server refused the request.", SoftwareProtection.LicenseStatus);
        Assert.False(SoftwareProtection.IsLicenseValid);
        Assert.True(Shows("Label: Building license exists. Remove and restart before activating online with license id and password"));
        // The full licence was removed for the building licence.
        Assert.Null(Registry.CurrentUser.OpenSubKey(Protection + @"\License"));
    }

    [Fact]
    public void UnreadableBuildingLicenceFileIsRetriedOnTheOtherServer()
    {
        File.WriteAllText(LicenseConfiguration.VolumeLicenseFilePath, "nothing here\n");
        // Console.Error is redirected and restored in finally, so the log of the server switch can
        // be checked and later tests write to the real stream again.
        StringWriter log = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(log);
        try
        {
            LicenceScreen();
        }
        finally
        {
            Console.SetError(stderr);
        }
        Assert.Equal("9006: The building licence file could not be read.", SoftwareProtection.LicenseStatus);
        // Carriage returns are removed so the expected newlines match on any platform; the log
        // shows the read tried on the shared server and then on the private one, and the private
        // flag ends false.
        Assert.Contains("Switching the SOLO server!\nShared\nPrivate\n", log.ToString().Replace("\r", ""));
        Assert.False(SoftwareProtection.IsPrivateServer);
    }

    [Fact]
    public void BoundBuildingLicenceIsValid()
    {
        File.WriteAllText(LicenseConfiguration.VolumeLicenseFilePath, "LicenseID=5555\n");
        // A self-signed licence with the same ID 5555 as the file, together with Building recorded
        // as the last licence type, is accepted and goes on to level 1.
        StoreLicence("SelfSigned", DateTime.Now.AddDays(-1), DateTime.Now.AddYears(5), id: 5555);
        LastActiveLicenseType("Building");
        SoftwareProtection sp = LicenceScreen();
        Assert.True(SoftwareProtection.IsLicenseValid);
        Assert.Equal("Non-Expiring", SoftwareProtection.LicenseStatus);
        Assert.Equal("1", Engine.LevelRequested);
    }

    [Fact]
    public void RecordedBuildingLicenceWithoutItsFileSaysSo()
    {
        // A recorded building licence with no file gets its own warning label but the same
        // not-found status as having no licence at all.
        LastActiveLicenseType("Building");
        LicenceScreen();
        Assert.True(Shows("Label: Previously activated building license file not found!"));
        Assert.Equal("Not found-Activation required.", SoftwareProtection.LicenseStatus);
        Assert.Null(Engine.LevelRequested);
    }

    [Fact]
    public void EvaluationIsCreatedOnceWithEveryFeature()
    {
        // Evaluation is allowed before the screen opens, so with nothing stored an evaluation
        // licence is created.
        LicenseConfiguration.AllowEvaluationPeriod = true;
        SetStatic(typeof(SoftwareProtectionLegacyGUI), "intializedStart", true);
        SoftwareProtection sp = LicenceScreen();
        Assert.True(SoftwareProtection.IsEvaluation);
        // Days are counted from today's midnight to the local end date and rounded; the expected
        // value is worked out the same way for now plus 30 days, and the status text must use the
        // same number.
        double days = Math.Round((sp.License.EffectiveEndDate.ToLocalTime() - DateTime.Now.Date).TotalDays);
        Assert.Equal((DateTime.Now.AddDays(30) - DateTime.Now.Date).TotalDays, days, 0);
        Assert.Equal("Expires in " + days + " days", SoftwareProtection.LicenseStatus);
        Assert.True(sp.AllFeatures.ListFeatures.Values.All(f => f.Enabled));
        Assert.Equal("Hades Hollow", sp.AllFeatures.ListFeatures["HadesHollow"].DisplayName);
        Assert.True(Shows("Label: Levels(3-5) Locked"));
        Assert.True(Shows("Label: Evaluation"));
        DateTime end = sp.License.EffectiveEndDate;

        // Removing the stored evaluation does not start a fresh one.
        Registry.CurrentUser.DeleteSubKeyTree(Protection + @"\SelfSigned");
        // The end date is compared exactly, so an evaluation started again from now would fail
        // here.
        sp.ReloadLicense();
        Assert.Equal(end, sp.License.EffectiveEndDate);
    }

    [Fact]
    public void EvaluationWarnsUnderFourteenDaysAndExpires()
    {
        LicenseConfiguration.AllowEvaluationPeriod = true;
        // Ten days left falls under the fourteen-day limit, so the warning is on; replacing the
        // licence with one that ended yesterday makes the status expired once it is reloaded.
        StoreLicence("SelfSigned", DateTime.Now.AddDays(-20), DateTime.Now.Date.AddDays(10).AddHours(1), evaluation: true);
        SoftwareProtection sp = LicenceScreen();
        Assert.Equal("Expires in 10 days", SoftwareProtection.LicenseStatus);
        Assert.True(SoftwareProtection.ShowExpiryWarning);

        StoreLicence("SelfSigned", DateTime.Now.AddDays(-40), DateTime.Now.AddDays(-1), evaluation: true);
        sp.ReloadLicense();
        Assert.Equal("Invalid/Expired.", SoftwareProtection.LicenseStatus);
        Assert.False(SoftwareProtection.IsLicenseValid);
    }

    [Fact]
    public void StatusTextsFollowTheLicenceError()
    {
        SoftwareProtection sp = LicenceScreen();
        // Each call stores a full licence with the given dates, reloads it on the same component
        // and returns the status, so the assertions below try one date window after another.
        Func<DateTime, DateTime, string> status = (start, end) =>
        {
            StoreLicence("License", start, end);
            sp.ReloadLicense();
            return SoftwareProtection.LicenseStatus;
        };
        DateTime later = DateTime.Now.AddYears(5);
        // Noon five days ahead gives the long-date form with a count of 5 days, while noon
        // tomorrow gives the word tomorrow instead.
        DateTime inFiveDays = DateTime.Now.Date.AddDays(5).AddHours(12);
        Assert.Equal("License not effective until " + inFiveDays.ToLongDateString() + " (5 days).", status(inFiveDays, later));
        Assert.Equal("License not effective until tomorrow.", status(DateTime.Now.Date.AddDays(1).AddHours(12), later));
        DateTime soon = DateTime.Now.AddMinutes(1);
        // The same-day case is checked only when a minute from now is still today; near midnight
        // it would fall on the next day.
        if (soon.Date == DateTime.Now.Date)
            Assert.Equal("License not effective until " + soon.ToShortTimeString() + " today.", status(soon, later));
        Assert.Equal("Invalid/Expired.", status(DateTime.Now.AddDays(-9), DateTime.Now.AddDays(-1)));
        Assert.Equal("Expires in 1 day", status(DateTime.Now.AddDays(-9), DateTime.Now.Date.AddDays(1).AddHours(1)));
        // An end 400 days away still counts down, while 401 days reads as non-expiring, so the
        // limit lies between the two.
        Assert.Equal("Expires in 400 days", status(DateTime.Now.AddDays(-9), DateTime.Now.Date.AddDays(400).AddHours(1)));
        Assert.Equal("Non-Expiring", status(DateTime.Now.AddDays(-9), DateTime.Now.Date.AddDays(401).AddHours(1)));

        // A licence stored for another installation fails with code 9204 even though its dates are
        // valid.
        StoreLicence("License", DateTime.Now.AddDays(-1), later, installation: "another machine");
        sp.ReloadLicense();
        Assert.Equal("9204: The licence belongs to another installation.", SoftwareProtection.LicenseStatus);

        // The message depends on the error's third value: ServerRefused gives the plain refusal
        // text, an unknown value such as 42 gives the activation error form, and an error without
        // it gives the code with its default text.
        sp.License.LastError = new LicenseError(9102, "refused", LicenseError.ServerRefused);
        Assert.Equal("The licence server refused the request.", sp.GetLicenseErrorMesage(sp.License));
        sp.License.LastError = new LicenseError(9102, "refused", 42);
        Assert.Equal("Activation Error :: 42", sp.GetLicenseErrorMesage(sp.License));
        sp.License.LastError = new LicenseError(9200, "none");
        Assert.Equal("9200: License not found - activation is required.", sp.GetLicenseErrorMesage(sp.License));
    }

    [Fact]
    public void UnreadableLicenceOffersTheRepairWhichChecksAgain()
    {
        StoreLicence("License", DateTime.Now.AddDays(-1), DateTime.Now.AddYears(5));
        // Writing text that is not a date into EffectiveEndDate makes the stored licence
        // unreadable, and the screen then offers only repair.
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Protection + @"\License", true))
            key.SetValue("EffectiveEndDate", "not a date");
        LicenceScreen();
        Assert.StartsWith("License could not be loaded.", SoftwareProtection.LicenseStatus);
        Assert.True(Shows("Toggle: REPAIR LICENSE"));
        Assert.False(Shows("Button: ACTIVATE"));
        Assert.False(Shows("Button: CONTINUE"));

        // Repair runs its check again after one second; the Protection key itself is still there,
        // and the result is the plain not-found state with activation offered again.
        Click("REPAIR LICENSE");
        Engine.Run(1);
        Assert.NotNull(Registry.CurrentUser.OpenSubKey(Protection));
        Assert.Equal("Not found-Activation required.", SoftwareProtection.LicenseStatus);
        Assert.True(Shows("Button: ACTIVATE"));
    }

    [Fact]
    public void ContinueNeedsAValidLicenceAndBlinksTheWarningFirst()
    {
        LicenceScreen();
        // CONTINUE without a valid licence first hides the warning label and shows it again within
        // two seconds, and no level is requested.
        Click("CONTINUE");
        Assert.False(Shows("Label: No License Activated!"));
        Engine.Run(2);
        Assert.True(Shows("Label: No License Activated!"));
        Assert.Null(Engine.LevelRequested);

        Click("LEARN MORE");
        Assert.Equal("www.product.example", Engine.OpenedURL);

        // Reset clears the engine between the two halves, so the level check below starts with no
        // request.
        Engine.Reset();
        StoreLicence("License", DateTime.Now.AddDays(-1), DateTime.Now.Date.AddDays(5).AddHours(1));
        LicenceScreen();
        // With a valid licence, CONTINUE still waits out the same blink before asking for level 1.
        Click("CONTINUE");
        Assert.Null(Engine.LevelRequested);
        Engine.Run(2);
        Assert.Equal("1", Engine.LevelRequested);
    }

    [Fact]
    public void RegistrationNameRules()
    {
        SoftwareProtection sp = LicenceScreen();
        // Registration text is the first and last name with the company on a new line; a last name
        // written unRegistered, or all parts empty, gives Unregistered, and a company alone gives
        // just the company.
        Func<string, string, string, string> name = (first, last, company) =>
        {
            StoreLicence("License", DateTime.Now.AddDays(-1), DateTime.Now.AddYears(5), first: first, last: last, company: company);
            sp.ReloadLicense();
            return sp.LicenseRegistrationInfo;
        };
        Assert.Equal("Ada Lovelace" + Environment.NewLine + "Norlavex", name("Ada", "Lovelace", "Norlavex"));
        Assert.Equal("Unregistered", name("Ada", "unRegistered", "Norlavex"));
        Assert.Equal("Unregistered", name("", "", ""));
        Assert.Equal("Norlavex", name("", "", "Norlavex"));
    }
}
