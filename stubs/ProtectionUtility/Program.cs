// Replacement for ProtectionUtility.exe, the repair tool that the licence screen starts from the
// application directory. It creates the product's registry keys for the current user and removes
// a stored licence there that can't be read (the full licence and the self-signed one), read as
// the licensing library reads them. A licence that can be read stays, valid or not. It makes no
// licence.
using com.softwarekey.Client.Licensing;
using Microsoft.Win32;

class Program : StoredLicense
{
    const string ProtectionKey = "Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection";

    Program() : base(Registry.CurrentUser)
    {
    }

    static int Main()
    {
        Registry.CurrentUser.CreateSubKey(ProtectionKey).Close();
        Program license = new Program();
        foreach (string path in new[] { ProtectionKey + "\\License", ProtectionKey + "\\SelfSigned" })
        {
            if (!license.Load(path) && license.LastError.ErrorNumber == LicenseError.LoadFailed)
            {
                license.Delete(path);
            }
        }
        return 0;
    }
}
