using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Valreren.Remoting.Configuration;

namespace Valreren.Tests
{
	/// <summary>
	/// Runs BelnoRen's screens in an application domain of the client's own, configured by BelnoRen's app.config as the
	/// program is: the screens class (a MarshalByRefObject of the test) is created there and answers with what they show.
	/// </summary>
	internal static class ClientDomain
	{
		/// <summary>
		/// The client's program folder with the tests beside it, so that the client's domain loads each assembly once, from
		/// there (loaded from two folders, the client's business objects fail to cast, and Mono crashes in a binding list).
		/// </summary>
		private static readonly Lazy<string> s_Folder = new Lazy<string>(() =>
		{
			string folder = ProgramRunner.NewTempFolder();
			foreach (string file in Directory.GetFiles(ProgramRunner.BinFolder("BelnoRen")))
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
			File.Copy(typeof(ClientDomain).Assembly.Location, Path.Combine(folder, Path.GetFileName(typeof(ClientDomain).Assembly.Location)));
			return folder;
		});

		public static T Run<TScreens, T>(Func<TScreens, T> job) where TScreens : MarshalByRefObject
		{
			string folder = s_Folder.Value;
			AppDomain client = AppDomain.CreateDomain("BelnoRen", null, new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = Path.Combine(folder, "BelnoRen.exe.config") });
			try
			{
				return job((TScreens)client.CreateInstanceAndUnwrap(typeof(TScreens).Assembly.FullName, typeof(TScreens).FullName));
			}
			finally
			{
				// The client's remoting and notification threads may keep the domain; it goes with the process then.
				var unload = new Thread(() => { try { AppDomain.Unload(client); } catch (CannotUnloadAppDomainException) { } }) { IsBackground = true };
				unload.Start();
				unload.Join(20000);
			}
		}

		/// <summary>Runs a screen on a UI thread of its own (in the client's domain); its exception comes back as the message.</summary>
		public static T OnUiThread<T>(Func<T> screen)
		{
			T result = default(T);
			string error = null;
			var thread = new Thread(() =>
			{
				// The monitor's window is open while its screens are, so the server's changes come on this UI thread (the client's lists
				// take them on the first open form's thread), not beside the screen on the notification thread.
				new Form().Show();
				try { result = screen(); }
				catch (Exception e) { error = e.ToString(); }
				// Once this thread ended, none would take them: the domain's notifications stop first, and those under way are taken.
				EventManager.Instance.Disconnect();
				PumpUntil(() => false, 1);
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
				throw new InvalidOperationException(error);
			return result;
		}

		/// <summary>Pumps the UI thread's messages until the condition holds or the seconds pass.</summary>
		public static bool PumpUntil(Func<bool> condition, int seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				if (condition())
					return true;
				Thread.Sleep(100);
			}
			return false;
		}
	}
}
