// Replacement for ProtectionUtility.exe, the repair tool that the licence screen starts from the
// application directory: it creates the product's registry keys for the current user and exits.
using Microsoft.Win32;

static class Program
{
    static int Main()
    {
        Registry.CurrentUser.CreateSubKey("Software\\Wow6432Node\\Norlavex Inc\\Intermediate Challenge Pack RVW\\Protection").Close();
        return 0;
    }
}
