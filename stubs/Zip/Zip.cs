// Stand-in for the Info-ZIP command line "zip.exe" that Valreren.Business FileZipper runs as
// "GlobalMonitoring\zip.exe -q -9 -j <zip file> <file>" beside the DataEngine (Info-ZIP is not
// shipped). It adds the files to the zip file (made when missing) with DotNetZip: -j stores them
// without their folders, -0 to -9 sets the compression, -q is quiet (it prints nothing anyway).
using System;
using System.IO;
using Ionic.Zip;
using Ionic.Zlib;

namespace Zip
{
    static class Program
    {
        static int Main(string[] args)
        {
            bool junkPaths = false;
            CompressionLevel level = CompressionLevel.Default;
            string zipFile = null;
            try
            {
                ZipFile zip = null;
                foreach (string arg in args)
                {
                    if (zipFile == null && arg.StartsWith("-"))
                    {
                        junkPaths |= arg.Contains("j");
                        foreach (char c in arg)
                            if (char.IsDigit(c))
                                level = (CompressionLevel)(c - '0');
                    }
                    else if (zipFile == null)
                    {
                        zipFile = arg;
                        zip = File.Exists(zipFile) ? ZipFile.Read(zipFile) : new ZipFile(zipFile);
                        zip.CompressionLevel = level;
                    }
                    else
                        zip.UpdateFile(arg, junkPaths ? "" : Path.GetDirectoryName(arg));
                }
                if (zip == null || zip.Count == 0)
                {
                    Console.Error.WriteLine("zip error: Nothing to do!");
                    return 12;
                }
                using (zip)
                    zip.Save();
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("zip error: " + e.Message);
                return 18;
            }
        }
    }
}
