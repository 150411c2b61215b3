using System;
using System.Diagnostics;

namespace Valreren.Framework.AppRestarter
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 2)
                throw new ArgumentException("Must have 2 args: process to kill, .exe to start ");

            if (Debugger.IsAttached)
                Debugger.Break();

            // The name is matched without the ".exe" extension; a process that exits while the list
            // is read is passed over instead of failing the scan.
            foreach (var process in Process.GetProcessesByName(args[0]))
            {
                process.Kill();
                // Kill only requests termination, so poll every 100 ms until exit; otherwise
                // the program could start while the old instance still holds its files.
                while (!process.HasExited)
                    System.Threading.Thread.Sleep(100);
            }

            Process.Start(args[1]);
        }
    }
}
