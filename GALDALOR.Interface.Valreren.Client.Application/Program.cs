using System;
using System.ServiceProcess;

namespace GALDALOR.Interface.Valreren.Client.Application
{
	/// <summary>
	/// Starts the plug-in: with "/service" (the command line the installer registers) as the
	/// Windows service, otherwise as the window.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			if (args.Length > 0 && args[0].Equals("/service", StringComparison.OrdinalIgnoreCase))
			{
				ServiceBase.Run(new Service.Service());
			}
			else
			{
				System.Windows.Forms.Application.EnableVisualStyles();
				System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
				System.Windows.Forms.Application.Run(new UI.MainForm());
			}
		}
	}
}
