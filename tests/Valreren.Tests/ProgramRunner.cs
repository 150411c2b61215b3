using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Valreren.Tests
{
    /// <summary>Runs one of the built programs under Mono, as its README start command does.</summary>
    public static class ProgramRunner
    {
        public static string BinFolder(string project) =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(ProgramRunner).Assembly.CodeBase).LocalPath), "..", project));

        public static Process Start(string project, string arguments, IDictionary<string, string> environment = null)
        {
            var info = new ProcessStartInfo("mono", "\"" + Directory.GetFiles(BinFolder(project), "*" + project + ".exe").Single() + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            if (environment != null)
                foreach (var pair in environment)
                    info.EnvironmentVariables[pair.Key] = pair.Value;
            var process = Process.Start(info);
            process.StandardInput.Close();
            return process;
        }

        /// <summary>Runs to the end; returns the exit code and what it printed.</summary>
        public static (int ExitCode, string Output, string Error) Run(string project, string arguments, IDictionary<string, string> environment = null)
        {
            using (var process = Start(project, arguments, environment))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit(60000);
                return (process.ExitCode, output, error.Result);
            }
        }

        public static string NewTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "valreren-tests", Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
