/*
 * Rewrites the host in server URLs inside a configuration file, by default the current domain's
 * own, and reads that host back from one URL using the same pattern.
 */
using System;
using System.IO;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Valreren.Remoting.Configuration
{
	public class ConfigurationHelper
	{
		public static bool UpdateAppConfig(string hostName)
		{
			return UpdateAppConfig(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, hostName);
		}

		public static bool UpdateAppConfig(string configPath, string hostName)
		{
			//
			// Load application configuration
			//
			string content = File.ReadAllText(configPath);
			// Every match in the file is replaced.
			content = Regex.Replace(content, regexHostNameFromServerUrl_, hostName);
			
			File.WriteAllText(configPath, content);

			return true;
		}

		public static string GetHostNameFromServerUrl(string url)
		{
			// Returns an empty string when the url has no match.
			return Regex.Match(url, regexHostNameFromServerUrl_).Value;
		}

		private static string regexHostNameFromServerUrl_ = @"(?<=p://).*(?=\:\d{4})";
	}
}
