using System.Collections.Generic;
using System.IO;
using System.Linq;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Xunit;

namespace Valreren.Tests
{
	/// <summary>The monitor's start against the started PLS stand-in and DataEngine, as its README command runs it.</summary>
	public class ClientStartTests : IClassFixture<ServerFixture>
	{
		private readonly ServerFixture server_;

		public ClientStartTests(ServerFixture server)
		{
			server_ = server;
		}

		/// <summary>
		/// A home of its own whose (Mono file) registry already holds the monitor's name, so the start
		/// does not ask for one; SKIPPROMPTS passes the version prompt and the demo dialog.
		/// </summary>
		private static string HomeWithMonitorName(string name)
		{
			string home = ProgramRunner.NewTempFolder();
			string key = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "valreren", "valreren6", "monitor");
			Directory.CreateDirectory(key);
			File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"UniqueName\" type=\"string\">" + name + "</value></values>");
			return home;
		}

		[Fact]
		public void MonitorConnectsAndIsOnlineAsAMonitorNodeOfTheServer()
		{
			var environment = new Dictionary<string, string> { { "MONO_IOMAP", "all" }, { "HOME", HomeWithMonitorName("Start test PC") } };
			using (var monitor = ProgramRunner.Start("BelnoRen", "SKIPPROMPTS", environment))
			{
				monitor.OutputDataReceived += (sender, e) => { };
				monitor.ErrorDataReceived += (sender, e) => { };
				monitor.BeginOutputReadLine();
				monitor.BeginErrorReadLine();
				var nodes = server_.Broker<IMonitorNodeBroker>("MonitorNodeBroker");
				bool online = ServerFixture.WaitFor(() => nodes.GetAll().Any(n => n.UserDecidedNamePart == "Start test PC" && n.OnlineState == MonitorNodeStates.Online), 90);
				monitor.Kill();
				monitor.WaitForExit(10000);
				Assert.True(online, "The monitor did not register as an online monitor node");
			}
		}
	}
}
