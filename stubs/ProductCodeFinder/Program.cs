// Stand-in for ProductCodeFinder.exe, the helper program that MelvoTix unpacks from its
// resources and runs on 64-bit systems to find a product's installer code (not in the first
// commit). Usage: ProductCodeFinder "<product display name>" "<output file>". It searches the
// installer's product data under HKLM for the product's DisplayName and writes the code between
// the braces of its UninstallString to the output file (empty when the product is not found).
using System;
using System.IO;
using Microsoft.Win32;

namespace ProductCodeFinder
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: ProductCodeFinder \"<product name>\" \"<output file>\"");
                return 1;
            }
            string code = "";
            using (RegistryKey userData = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData"))
            {
                if (userData != null) code = Find(userData, args[0]) ?? "";
            }
            File.WriteAllText(args[1], code);
            return 0;
        }

        static string Find(RegistryKey key, string productName)
        {
            if (productName.Equals(key.GetValue("DisplayName")))
            {
                string uninstall = key.GetValue("UninstallString") as string ?? "";
                int start = uninstall.IndexOf('{'), end = uninstall.IndexOf('}');
                if (start >= 0 && end > start) return uninstall.Substring(start + 1, end - start - 1);
            }
            foreach (string name in key.GetSubKeyNames())
            {
                using (RegistryKey sub = key.OpenSubKey(name))
                {
                    string code = sub == null ? null : Find(sub, productName);
                    if (code != null) return code;
                }
            }
            return null;
        }
    }
}
