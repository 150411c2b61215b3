using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Valreren.Tests
{
    public class RegistryCleanupTests
    {
        [Fact]
        public void DeletesTheNamedKeyTreeAndLeavesItsNeighbours()
        {
            var env = new Dictionary<string, string> { ["MONO_REGISTRY_PATH"] = ProgramRunner.NewTempFolder() };
            string root = Path.Combine(env["MONO_REGISTRY_PATH"], "LocalMachine", "software", "valreren");
            Directory.CreateDirectory(Path.Combine(root, "plugins", "galdalor", "sub"));
            Directory.CreateDirectory(Path.Combine(root, "other"));

            var run = ProgramRunner.Run("RegistryCleanup", "\"Software\\Valreren\\PlugIns\"", env);

            Assert.Equal(0, run.ExitCode);
            Assert.False(Directory.Exists(Path.Combine(root, "plugins")));
            Assert.True(Directory.Exists(Path.Combine(root, "other")));
        }

        [Fact]
        public void WithoutAnArgumentPrintsUsageAndDeletesNothing()
        {
            var env = new Dictionary<string, string> { ["MONO_REGISTRY_PATH"] = ProgramRunner.NewTempFolder() };
            string key = Path.Combine(env["MONO_REGISTRY_PATH"], "LocalMachine", "software");
            Directory.CreateDirectory(key);

            var run = ProgramRunner.Run("RegistryCleanup", "", env);

            Assert.Equal("This tool must be called with command line parameters", run.Output);
            Assert.True(Directory.Exists(key));
        }
    }

    public class AppRestarterTests
    {
        [Fact]
        public void KillsEveryProcessOfTheNameThenStartsTheProgram()
        {
            string folder = ProgramRunner.NewTempFolder();
            string name = "vic" + Process.GetCurrentProcess().Id;
            string victim = Path.Combine(folder, name);
            File.Copy("/bin/sleep", victim);
            string marker = Path.Combine(folder, "started");
            string program = Path.Combine(folder, "program.sh");
            File.WriteAllText(program, "#!/bin/sh\ntouch '" + marker + "'\n");
            Process.Start("chmod", "+x \"" + victim + "\" \"" + program + "\"").WaitForExit();
            var first = Process.Start(victim, "300");
            var second = Process.Start(victim, "300");

            try
            {
                var run = ProgramRunner.Run("AppRestarter", name + " \"" + program + "\"");

                Assert.Equal(0, run.ExitCode);
                Assert.True(first.HasExited && second.HasExited);
            }
            finally
            {
                foreach (var victimProcess in new[] { first, second })
                    if (!victimProcess.HasExited)
                        victimProcess.Kill();
            }
            for (int i = 0; i < 50 && !File.Exists(marker); i++)
                System.Threading.Thread.Sleep(100);
            Assert.True(File.Exists(marker));
        }

        [Fact]
        public void WithFewerThanTwoArgumentsThrowsArgumentException()
        {
            var run = ProgramRunner.Run("AppRestarter", "onlyone");

            Assert.NotEqual(0, run.ExitCode);
            Assert.Contains("System.ArgumentException: Must have 2 args", run.Error);
        }
    }
}
